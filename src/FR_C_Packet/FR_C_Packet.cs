/*
 * Defines the message bodies exchanged between the client and the front server, and the
 * client-side dispatcher for front-server messages. Each packet class has public fields and three
 * ways to be built: empty, from values, or by reading a PelveVio.PacketReader. Serialize writes
 * the same fields to a PacketWriter in the order the reader constructor reads them, so the two
 * must always be changed together. Lists go on the wire as a UInt16 count followed by the
 * elements. FR_C_Receiver checks an incoming protocol id, decodes the matching FR2C packet and
 * hands it to an FR_C_ReceiveHandle.
 */
using System.Collections.Generic;
using System;

namespace FR_C_Packet
{
    /// <summary>
    /// Client request that opens the version check. It carries a task id, the version as a list of
    /// integers, an OS type byte and a packet-format version.
    /// </summary>
    public class PKT_C2FR_CHECK_VERSION
    {
        public uint m_taskId;
        /// <summary>
        /// The field initializer means Serialize on a default-built instance writes a zero count
        /// instead of throwing on a null list.
        /// </summary>
        public List<int> m_clientVersion = new List<int>();
        public Byte m_OSType;
        public Int32 m_packetVersion;

        public PKT_C2FR_CHECK_VERSION(){}
        /// <summary>
        /// The ref parameters are only read. The list is stored by reference, so later changes to
        /// the caller's list also show up in this packet.
        /// </summary>
        public PKT_C2FR_CHECK_VERSION(
            ref uint taskId,
            ref List<int> clientVersion,
            ref Byte OSType,
            ref Int32 packetVersion
        )
        {
            m_taskId = taskId;
            m_clientVersion = clientVersion;
            m_OSType = OSType;
            m_packetVersion = packetVersion;
        }

        /// <summary>
        /// Reads in wire order: task id, a UInt16 count, that many Int32 values, the OS type, then
        /// the packet version. A count of 0 leaves an empty list.
        /// </summary>
        public PKT_C2FR_CHECK_VERSION( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_taskId);
            m_clientVersion = new List<int>();

            UInt16 clientVersionCount = 0;
            reader.Read(out clientVersionCount);
            for (UInt16 i=0; i<clientVersionCount; ++i)
            {
                Int32 tmpInt32;
                reader.Read( out tmpInt32 );
                m_clientVersion.Add(tmpInt32);
            }
            reader.Read(out m_OSType);
            reader.Read(out m_packetVersion);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);

            // The cast keeps only the low 16 bits of Count. With 65,537 entries the count written
            // is 1 and the loop sends just the first element, so the reader stays in step with
            // what was actually written.
            UInt16 clientVersionCount = (UInt16)m_clientVersion.Count;
            ar.Write(clientVersionCount);
            for (UInt16 i=0; i<clientVersionCount; ++i)
            {
                ar.Write( m_clientVersion[i] );
            }
            ar.Write(m_OSType);
            ar.Write(m_packetVersion);
        }
    }

    /// <summary>
    /// Front server's reply to the version check. m_result holds a Result value as a raw byte.
    /// </summary>
    public class PKT_FR2C_CHECK_VERSION
    {
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            INVALID_PROTOCOL_VERSION = 2,
        }
        /// <summary>
        /// Stored as a byte rather than as Result, so any byte value decodes; callers cast it
        /// before comparing.
        /// </summary>
        public byte m_result;

        public PKT_FR2C_CHECK_VERSION(){}
        public PKT_FR2C_CHECK_VERSION(
            ref byte result
        )
        {
            m_result = result;
        }

        public PKT_FR2C_CHECK_VERSION( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }
    }

    /// <summary>
    /// Delivers the session cipher key: an index that selects a built-in special key, and the key
    /// bytes themselves, which W2FrontServerNet decrypts with that special key.
    /// </summary>
    public class PKT_FR2C_CIPHER_KEY
    {
        public Int16 m_specialkeyIndex;
        public List<byte> m_cipherKey = new List<byte>();

        public PKT_FR2C_CIPHER_KEY(){}
        public PKT_FR2C_CIPHER_KEY(
            ref Int16 specialkeyIndex,
            ref List<byte> cipherKey
        )
        {
            m_specialkeyIndex = specialkeyIndex;
            m_cipherKey = cipherKey;
        }

        /// <summary>
        /// Uses the same count-prefixed layout as the version list, but each element is one byte.
        /// </summary>
        public PKT_FR2C_CIPHER_KEY( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_specialkeyIndex);
            m_cipherKey = new List<byte>();

            UInt16 cipherKeyCount = 0;
            reader.Read(out cipherKeyCount);
            for (UInt16 i=0; i<cipherKeyCount; ++i)
            {
                byte tmpbyte;
                reader.Read( out tmpbyte );
                m_cipherKey.Add(tmpbyte);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_specialkeyIndex);

            UInt16 cipherKeyCount = (UInt16)m_cipherKey.Count;
            ar.Write(cipherKeyCount);
            for (UInt16 i=0; i<cipherKeyCount; ++i)
            {
                ar.Write( m_cipherKey[i] );
            }
        }
    }

    /// <summary>
    /// Tells the client why the front server dropped its session. m_kickCode carries a Result
    /// value.
    /// </summary>
    public class PKT_FR2C_SESSION_KICKED
    {
        public enum Result : byte
        {
            SERVER_FULL = 0,
            CHECKING_SERVER = 1,
            NO_MORE_CREATE_ACCOUNT = 2,
            BLOCKED_PLAYER = 3,
            UNKNOWN_VERSION = 4,
            LOW_VERSION = 5,
        }
        public byte m_kickCode;

        public PKT_FR2C_SESSION_KICKED(){}
        public PKT_FR2C_SESSION_KICKED(
            ref byte kickCode
        )
        {
            m_kickCode = kickCode;
        }

        public PKT_FR2C_SESSION_KICKED( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_kickCode);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_kickCode);
        }
    }

    /// <summary>
    /// Enter-world request to the front server: task id, vendor type byte, then three strings read
    /// and written in the order token, email, user id.
    /// </summary>
    public class PKT_C2FR_ENTER_W2_WORLD
    {
        public uint m_taskId;
        public Byte m_vendorType;
        public string m_authToken;
        public string m_email;
        public string m_userId;

        public PKT_C2FR_ENTER_W2_WORLD(){}
        public PKT_C2FR_ENTER_W2_WORLD(
            ref uint taskId,
            ref Byte vendorType,
            ref string authToken,
            ref string email,
            ref string userId
        )
        {
            m_taskId = taskId;
            m_vendorType = vendorType;
            m_authToken = authToken;
            m_email = email;
            m_userId = userId;
        }

        public PKT_C2FR_ENTER_W2_WORLD( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_vendorType);
            reader.Read(out m_authToken);
            reader.Read(out m_email);
            reader.Read(out m_userId);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_vendorType);
            ar.Write(m_authToken);
            ar.Write(m_email);
            ar.Write(m_userId);
        }
    }

    /// <summary>
    /// Variant of the enter-world request with a vendor id and a name in place of the auth token
    /// and user id. Its wire layout has the same field types in the same order.
    /// </summary>
    public class PKT_C2FR_DEV_ENTER_W2_WORLD
    {
        public uint m_taskId;
        public Byte m_vendorType;
        public string m_vendorId;
        public string m_email;
        public string m_name;

        public PKT_C2FR_DEV_ENTER_W2_WORLD(){}
        public PKT_C2FR_DEV_ENTER_W2_WORLD(
            ref uint taskId,
            ref Byte vendorType,
            ref string vendorId,
            ref string email,
            ref string name
        )
        {
            m_taskId = taskId;
            m_vendorType = vendorType;
            m_vendorId = vendorId;
            m_email = email;
            m_name = name;
        }

        public PKT_C2FR_DEV_ENTER_W2_WORLD( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_vendorType);
            reader.Read(out m_vendorId);
            reader.Read(out m_email);
            reader.Read(out m_name);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_vendorType);
            ar.Write(m_vendorId);
            ar.Write(m_email);
            ar.Write(m_name);
        }
    }

    /// <summary>
    /// Tells the client where the host server is: IP, port, account id, a key and the host room
    /// index. The port is sent as a uint, although the client narrows it to ushort on receipt.
    /// </summary>
    public class PKT_FR2C_W2_SERVER_INFO
    {
        public string m_ip;
        public uint m_port;
        public ulong m_accountID;
        public Int32 m_optKey;
        public uint m_hostRoomIndex;

        public PKT_FR2C_W2_SERVER_INFO(){}
        public PKT_FR2C_W2_SERVER_INFO(
            ref string ip,
            ref uint port,
            ref ulong accountID,
            ref Int32 optKey,
            ref uint hostRoomIndex
        )
        {
            m_ip = ip;
            m_port = port;
            m_accountID = accountID;
            m_optKey = optKey;
            m_hostRoomIndex = hostRoomIndex;
        }

        public PKT_FR2C_W2_SERVER_INFO( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_ip);
            reader.Read(out m_port);
            reader.Read(out m_accountID);
            reader.Read(out m_optKey);
            reader.Read(out m_hostRoomIndex);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_ip);
            ar.Write(m_port);
            ar.Write(m_accountID);
            ar.Write(m_optKey);
            ar.Write(m_hostRoomIndex);
        }
    }

    /// <summary>
    /// Result of the enter-world request. The handler connects onward only on SUCCESS.
    /// </summary>
    public class PKT_FR2C_ENTER_W2_WORLD
    {
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            AUTH_FAIL = 2,
            CHECKING_SERVER = 3,
            YOU_BLOCKED = 4,
            SERVER_FULL = 5,
        }
        public byte m_result;

        public PKT_FR2C_ENTER_W2_WORLD(){}
        public PKT_FR2C_ENTER_W2_WORLD(
            ref byte result
        )
        {
            m_result = result;
        }

        public PKT_FR2C_ENTER_W2_WORLD( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }
    }

    /// <summary>
    /// Carries server-provided text that the client shows before quitting.
    /// </summary>
    public class PKT_FR2C_SERVER_STATUS
    {
        public string m_contens;

        public PKT_FR2C_SERVER_STATUS(){}
        public PKT_FR2C_SERVER_STATUS(
            ref string contens
        )
        {
            m_contens = contens;
        }

        public PKT_FR2C_SERVER_STATUS( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_contens);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_contens);
        }
    }

    /// <summary>
    /// Turns a protocol id and a positioned PacketReader into a typed FR2C packet and forwards it
    /// to the handler given at construction. It holds no other state.
    /// </summary>
    internal class FR_C_Receiver
    {
        private FR_C_ReceiveHandle m_receiver = null;

        public FR_C_Receiver(FR_C_ReceiveHandle receiver)
        {
            m_receiver = receiver;
        }

        /// <summary>
        /// Accepts ids 1 through FR_C_PACKET_COUNT - 1. Zero and anything at or past the count are
        /// rejected.
        /// </summary>
        private bool IsExist( Int32 packetType )
        {
            if (packetType <= 0 || packetType >= (Int32)FR_C_PACKET.FR_C_PACKET_COUNT)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the id names one of the six FR2C messages listed below. An
        /// in-range id such as a C2FR request falls to default and returns false. The reader must
        /// already be positioned past the message type and protocol fields.
        /// </summary>
        public bool Invoke( Int32 packetType, PelveVio.PacketReader pr )
        {
            if ( IsExist(packetType) == false )
            {
                return false;
            }

            switch(packetType)
            {
            case (Int32)FR_C_PACKET.FR2C_CHECK_VERSION: RPC_FR2C_CHECK_VERSION(pr); return true;
            case (Int32)FR_C_PACKET.FR2C_CIPHER_KEY: RPC_FR2C_CIPHER_KEY(pr); return true;
            case (Int32)FR_C_PACKET.FR2C_SESSION_KICKED: RPC_FR2C_SESSION_KICKED(pr); return true;
            case (Int32)FR_C_PACKET.FR2C_W2_SERVER_INFO: RPC_FR2C_W2_SERVER_INFO(pr); return true;
            case (Int32)FR_C_PACKET.FR2C_ENTER_W2_WORLD: RPC_FR2C_ENTER_W2_WORLD(pr); return true;
            case (Int32)FR_C_PACKET.FR2C_SERVER_STATUS: RPC_FR2C_SERVER_STATUS(pr); return true;
            default: break;
            }
            return false;
        }

        /// <summary>
        /// Each RPC_ helper decodes the body with the packet's reader constructor, then calls the
        /// same-named method on the handler.
        /// </summary>
        private void RPC_FR2C_CHECK_VERSION( PelveVio.PacketReader pr )
        {
            PKT_FR2C_CHECK_VERSION pkt = new PKT_FR2C_CHECK_VERSION( ref pr );
            m_receiver.RPC_FR2C_CHECK_VERSION( ref pkt );
        }
        private void RPC_FR2C_CIPHER_KEY( PelveVio.PacketReader pr )
        {
            PKT_FR2C_CIPHER_KEY pkt = new PKT_FR2C_CIPHER_KEY( ref pr );
            m_receiver.RPC_FR2C_CIPHER_KEY( ref pkt );
        }
        private void RPC_FR2C_SESSION_KICKED( PelveVio.PacketReader pr )
        {
            PKT_FR2C_SESSION_KICKED pkt = new PKT_FR2C_SESSION_KICKED( ref pr );
            m_receiver.RPC_FR2C_SESSION_KICKED( ref pkt );
        }
        private void RPC_FR2C_W2_SERVER_INFO( PelveVio.PacketReader pr )
        {
            PKT_FR2C_W2_SERVER_INFO pkt = new PKT_FR2C_W2_SERVER_INFO( ref pr );
            m_receiver.RPC_FR2C_W2_SERVER_INFO( ref pkt );
        }
        private void RPC_FR2C_ENTER_W2_WORLD( PelveVio.PacketReader pr )
        {
            PKT_FR2C_ENTER_W2_WORLD pkt = new PKT_FR2C_ENTER_W2_WORLD( ref pr );
            m_receiver.RPC_FR2C_ENTER_W2_WORLD( ref pkt );
        }
        private void RPC_FR2C_SERVER_STATUS( PelveVio.PacketReader pr )
        {
            PKT_FR2C_SERVER_STATUS pkt = new PKT_FR2C_SERVER_STATUS( ref pr );
            m_receiver.RPC_FR2C_SERVER_STATUS( ref pkt );
        }
    }
}
