/*
 * Wraps client-to-front-server packets as ISND messages for sending. Each struct builds its packet
 * from plain arguments, reports an encryption flag and a 2048-byte buffer size, and in RPC writes
 * a UInt16 message type, the UInt16 protocol id, then the packet body. This is the order
 * OnRecvMessage reads on receipt.
 */
using System.Collections.Generic;
using System;
using PelveVio;

namespace FR_C_Packet
{
/// <summary>
/// The version check is sent with the DYNAMIC flag, unlike the two enter-world messages, which
/// request ENCRYPT.
/// </summary>
public struct SND_C2FR_CHECK_VERSION : ISND
{
    public PKT_C2FR_CHECK_VERSION m_pkt;

    public SND_C2FR_CHECK_VERSION(uint taskId, List<int> clientVersion, Byte OSType, Int32 packetVersion)
    {
        m_pkt = new PKT_C2FR_CHECK_VERSION(
            ref taskId,
            ref clientVersion,
            ref OSType,
            ref packetVersion
        );
    }
    public byte IsEncrypt()
    {
        return (byte)eSND_FLAG.DYNAMIC;
    }
    public int GetBufferSize()
    {
        return 2048;
    }
    public void RPC(ref PacketWriter ar)
    {
        // MT_NONE means no transaction id follows the protocol field. Only MT_TASK messages have
        // the receiver read one.
        UInt16 msgType = (UInt16)eMSG_TYPE.MT_NONE;
        ar.Write(msgType);

        UInt16 protocol = (UInt16)FR_C_PACKET.C2FR_CHECK_VERSION;
        ar.Write(protocol);

        m_pkt.Serialize(ref ar);
    }
}
/// <summary>
/// Sent with the ENCRYPT flag. The front connection's encrypt module exists only after a cipher key
/// arrives, and the enter-world task is started from that handler.
/// </summary>
public struct SND_C2FR_ENTER_W2_WORLD : ISND
{
    public PKT_C2FR_ENTER_W2_WORLD m_pkt;

    public SND_C2FR_ENTER_W2_WORLD(uint taskId, Byte vendorType, string authToken, string email, string userId)
    {
        m_pkt = new PKT_C2FR_ENTER_W2_WORLD(
            ref taskId,
            ref vendorType,
            ref authToken,
            ref email,
            ref userId
        );
    }
    public byte IsEncrypt()
    {
        return (byte)eSND_FLAG.ENCRYPT;
    }
    public int GetBufferSize()
    {
        return 2048;
    }
    public void RPC(ref PacketWriter ar)
    {
        UInt16 msgType = (UInt16)eMSG_TYPE.MT_NONE;
        ar.Write(msgType);

        UInt16 protocol = (UInt16)FR_C_PACKET.C2FR_ENTER_W2_WORLD;
        ar.Write(protocol);

        m_pkt.Serialize(ref ar);
    }
}
public struct SND_C2FR_DEV_ENTER_W2_WORLD : ISND
{
    public PKT_C2FR_DEV_ENTER_W2_WORLD m_pkt;

    public SND_C2FR_DEV_ENTER_W2_WORLD(uint taskId, Byte vendorType, string vendorId, string email, string name)
    {
        m_pkt = new PKT_C2FR_DEV_ENTER_W2_WORLD(
            ref taskId,
            ref vendorType,
            ref vendorId,
            ref email,
            ref name
        );
    }
    public byte IsEncrypt()
    {
        return (byte)eSND_FLAG.ENCRYPT;
    }
    public int GetBufferSize()
    {
        return 2048;
    }
    public void RPC(ref PacketWriter ar)
    {
        UInt16 msgType = (UInt16)eMSG_TYPE.MT_NONE;
        ar.Write(msgType);

        UInt16 protocol = (UInt16)FR_C_PACKET.C2FR_DEV_ENTER_W2_WORLD;
        ar.Write(protocol);

        m_pkt.Serialize(ref ar);
    }
}
}
