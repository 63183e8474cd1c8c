/*
 * Defines the message bodies exchanged between the client and the host server: keep-alives, a
 * version check, cipher key delivery, session kicks, and login and re-login. Every class with
 * fields reads them from a PacketReader and writes them to a PacketWriter in one fixed order, and
 * both sides of a message must keep that order. The three field-less keep-alive classes have empty
 * Serialize methods, so their body is zero bytes, and they have no reader constructor. Results and
 * kick codes travel as raw bytes, with nested Result enums naming the values.
 */
using System.Collections.Generic;
using System;

namespace HS_C_Packet
{
    /// <summary>
    /// Client keep-alive with a single placeholder byte, so its body is exactly one byte long.
    /// </summary>
    public class PKT_C2HS_KEEP_ALIVE
    {
        public Byte m_Temp;

        public PKT_C2HS_KEEP_ALIVE(){}
        public PKT_C2HS_KEEP_ALIVE(
            ref Byte Temp
        )
        {
            m_Temp = Temp;
        }

        public PKT_C2HS_KEEP_ALIVE( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_Temp);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_Temp);
        }
    }

    /// <summary>
    /// Has no fields, so serializing it writes nothing.
    /// </summary>
    public class PKT_HS2C_KEEP_ALIVE
    {
        public PKT_HS2C_KEEP_ALIVE(){}

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
        }
    }

    public class PKT_C2HS_USER_KEEP_ALIVE
    {
        public PKT_C2HS_USER_KEEP_ALIVE(){}

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
        }
    }

    public class PKT_HS2C_USER_KEEP_ALIVE
    {
        public PKT_HS2C_USER_KEEP_ALIVE(){}

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
        }
    }

    /// <summary>
    /// Unlike the front-server version check, the client version here is a single string rather
    /// than a list of integers.
    /// </summary>
    public class PKT_C2HS_CHECK_VERSION
    {
        public string m_clientVersion;
        public Byte m_OSType;
        public Int32 m_packetVersion;

        public PKT_C2HS_CHECK_VERSION(){}
        public PKT_C2HS_CHECK_VERSION(
            ref string clientVersion,
            ref Byte OSType,
            ref Int32 packetVersion
        )
        {
            m_clientVersion = clientVersion;
            m_OSType = OSType;
            m_packetVersion = packetVersion;
        }

        public PKT_C2HS_CHECK_VERSION( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_clientVersion);
            reader.Read(out m_OSType);
            reader.Read(out m_packetVersion);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_clientVersion);
            ar.Write(m_OSType);
            ar.Write(m_packetVersion);
        }
    }

    public class PKT_HS2C_CHECK_VERSION
    {
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            INVALID_PROTOCOL_VERSION = 2,
        }
        public byte m_result;

        public PKT_HS2C_CHECK_VERSION(){}
        public PKT_HS2C_CHECK_VERSION(
            ref byte result
        )
        {
            m_result = result;
        }

        public PKT_HS2C_CHECK_VERSION( ref PelveVio.PacketReader reader)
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
    /// Same layout as the front server's cipher key packet: an Int16 special key index, a UInt16
    /// count, then that many bytes.
    /// </summary>
    public class PKT_HS2C_CIPHER_KEY
    {
        public Int16 m_specialkeyIndex;
        public List<byte> m_cipherKey = new List<byte>();

        public PKT_HS2C_CIPHER_KEY(){}
        public PKT_HS2C_CIPHER_KEY(
            ref Int16 specialkeyIndex,
            ref List<byte> cipherKey
        )
        {
            m_specialkeyIndex = specialkeyIndex;
            m_cipherKey = cipherKey;
        }

        public PKT_HS2C_CIPHER_KEY( ref PelveVio.PacketReader reader)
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

            // Count is narrowed to UInt16, so only lists of up to 65,535 bytes round-trip whole.
            UInt16 cipherKeyCount = (UInt16)m_cipherKey.Count;
            ar.Write(cipherKeyCount);
            for (UInt16 i=0; i<cipherKeyCount; ++i)
            {
                ar.Write( m_cipherKey[i] );
            }
        }
    }

    /// <summary>
    /// The host server's kick codes are a separate table from the front server's, so the same byte
    /// means different things on the two connections. For example, 4 is DUPLICATE_LOGIN here but
    /// UNKNOWN_VERSION there.
    /// </summary>
    public class PKT_HS2C_SESSION_KICKED
    {
        public enum Result : byte
        {
            NONE = 0,
            RETRY_LOGIN = 1,
            INVALID_DATA = 2,
            CONCURRENT_LIMIT = 3,
            DUPLICATE_LOGIN = 4,
            PROC_FAIL = 5,
            ALL_SESSION_KICK = 6,
            NOT_MOVE = 7,
        }
        public byte m_kickCode;

        public PKT_HS2C_SESSION_KICKED(){}
        public PKT_HS2C_SESSION_KICKED(
            ref byte kickCode
        )
        {
            m_kickCode = kickCode;
        }

        public PKT_HS2C_SESSION_KICKED( ref PelveVio.PacketReader reader)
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
    /// Host login request. Its field types match those W2FrontServerNet stores from
    /// PKT_FR2C_W2_SERVER_INFO: host room index, account id and a 32-bit key.
    /// </summary>
    public class PKT_C2HS_USER_LOGIN
    {
        public uint m_hostRoomID;
        public uint m_taskId;
        public ulong m_accountId;
        public Int32 m_otpkey;

        public PKT_C2HS_USER_LOGIN(){}
        public PKT_C2HS_USER_LOGIN(
            ref uint hostRoomID,
            ref uint taskId,
            ref ulong accountId,
            ref Int32 otpkey
        )
        {
            m_hostRoomID = hostRoomID;
            m_taskId = taskId;
            m_accountId = accountId;
            m_otpkey = otpkey;
        }

        /// <summary>
        /// Wire order is host room id, task id, account id, key. The task id sits second here, not
        /// first as in the front-server requests.
        /// </summary>
        public PKT_C2HS_USER_LOGIN( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_hostRoomID);
            reader.Read(out m_taskId);
            reader.Read(out m_accountId);
            reader.Read(out m_otpkey);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_hostRoomID);
            ar.Write(m_taskId);
            ar.Write(m_accountId);
            ar.Write(m_otpkey);
        }
    }

    /// <summary>
    /// Login reply carrying a result, a game token and the host room id.
    /// </summary>
    public class PKT_HS2C_USER_LOGIN
    {
        /// <summary>
        /// A public constant on the class. Serialize does not write it.
        /// </summary>
        public const ushort protocol = 501;

        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            DUPULICATE_LOGIN = 2,
            NEW_VI = 3,
        }
        public byte m_result;
        public string m_gameToken;
        public uint m_hostRoomId;

        public PKT_HS2C_USER_LOGIN(){}
        public PKT_HS2C_USER_LOGIN(
            ref byte result,
            ref string gameToken,
            ref uint hostRoomId
        )
        {
            m_result = result;
            m_gameToken = gameToken;
            m_hostRoomId = hostRoomId;
        }

        public PKT_HS2C_USER_LOGIN( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_gameToken);
            reader.Read(out m_hostRoomId);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_gameToken);
            ar.Write(m_hostRoomId);
        }
    }

    /// <summary>
    /// Re-login drops the task id and key of the first login and sends a game token instead, such
    /// as the one a login reply carries.
    /// </summary>
    public class PKT_C2HS_USER_RE_LOGIN
    {
        public uint m_hostRoomID;
        public ulong m_accountId;
        public string m_gameToken;

        public PKT_C2HS_USER_RE_LOGIN(){}
        public PKT_C2HS_USER_RE_LOGIN(
            ref uint hostRoomID,
            ref ulong accountId,
            ref string gameToken
        )
        {
            m_hostRoomID = hostRoomID;
            m_accountId = accountId;
            m_gameToken = gameToken;
        }

        public PKT_C2HS_USER_RE_LOGIN( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_hostRoomID);
            reader.Read(out m_accountId);
            reader.Read(out m_gameToken);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_hostRoomID);
            ar.Write(m_accountId);
            ar.Write(m_gameToken);
        }
    }

    /// <summary>
    /// Re-login reply carrying a result byte and a game token.
    /// </summary>
    public class PKT_HS2C_USER_RE_LOGIN
    {
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
        }
        public byte m_result;
        public string m_gameToken;

        public PKT_HS2C_USER_RE_LOGIN(){}
        public PKT_HS2C_USER_RE_LOGIN(
            ref byte result,
            ref string gameToken
        )
        {
            m_result = result;
            m_gameToken = gameToken;
        }

        public PKT_HS2C_USER_RE_LOGIN( ref PelveVio.PacketReader reader)
        : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_gameToken);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_gameToken);
        }
    }
}
