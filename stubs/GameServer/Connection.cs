// Stand-in for the game's front/host server: one client connection in the client's wire format (PelveVio NetHeader, Arc4).
using System;
using System.Net.Sockets;
using PelveVio;

namespace GameServerStandIn
{
    // A client socket. Incoming: NetHeader, uint sequence, ushort group, ushort protocol, body; decrypted when the
    // header's ENCRYPTED flag is set. Outgoing: NetHeader, ushort group (0 plain, 1 task), ushort protocol,
    // [int task id], body; after the key exchange every packet is encrypted and flagged.
    public class Connection
    {
        public delegate void Handler(Connection connection, ushort protocol, PacketReader reader);

        private Socket m_socket;
        private Arc4 m_encrypt;
        private Arc4 m_decrypt;
        private readonly object m_sendLock = new object();

        public Connection(Socket socket)
        {
            m_socket = socket;
        }

        // Reads whole packets until the client goes away; each one is handed to the handler.
        public void Run(Handler handler)
        {
            int headerSize = NetHeader.GetSizeOf();
            byte[] header = new byte[headerSize];
            try
            {
                while (ReadFully(header, 0, headerSize))
                {
                    NetHeader netHeader = NetHeader.Read(header, 0);
                    byte[] packet = new byte[netHeader.m_size];
                    Buffer.BlockCopy(header, 0, packet, 0, headerSize);
                    if (!ReadFully(packet, headerSize, netHeader.m_size - headerSize))
                        break;
                    if ((netHeader.m_flags & NetHeader.ENCRYPTED) != 0)
                        m_decrypt.Decrypt(ref packet, ref packet, headerSize, packet.Length - headerSize);

                    PacketReader reader = new PacketReader(ref packet, headerSize, packet.Length);
                    uint sequence;
                    ushort group;
                    ushort protocol;
                    reader.Read(out sequence);
                    reader.Read(out group);
                    reader.Read(out protocol);
                    handler(this, protocol, reader);
                }
            }
            catch (Exception)
            {
                // the client went away (or sent something that is not a packet): the connection ends
            }
            Close();
        }

        private bool ReadFully(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int read = m_socket.Receive(buffer, offset, count, SocketFlags.None);
                if (read <= 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }

        // CIPHER_KEY body: a fresh session key, RC4-encrypted with one of the special keys; both directions use it from now on.
        public void SendCipherKey(ushort protocol)
        {
            short index = (short)Random.Shared.Next(Arc4SpecialKey.Count);
            byte[] key = new byte[16];
            Random.Shared.NextBytes(key);
            byte[] cipherKey = (byte[])key.Clone();
            byte[] special = Arc4SpecialKey.Get(index);
            new Arc4(ref special, Arc4SpecialKey.size).Encrypt(ref cipherKey, ref cipherKey, 0, cipherKey.Length);

            Send(protocol, (ref PacketWriter ar) =>
            {
                ar.Write(index);
                ar.Write((ushort)cipherKey.Length);
                foreach (byte b in cipherKey)
                    ar.Write(b);
            });
            lock (m_sendLock)
                m_encrypt = new Arc4(ref key, key.Length);
            m_decrypt = new Arc4(ref key, key.Length);
        }

        public delegate void Body(ref PacketWriter ar);

        // Sends a reply; a task id (the request's m_taskId) makes it a group-1 packet that reaches that task.
        public void Send(ushort protocol, Body body, uint? taskId = null)
        {
            int headerSize = NetHeader.GetSizeOf();
            PacketWriter ar = new PacketWriter(2048);
            ar.GetBuffer.m_length = headerSize;
            ar.Write((ushort)(taskId.HasValue ? eMSG_TYPE.MT_TASK : eMSG_TYPE.MT_NONE));
            ar.Write(protocol);
            if (taskId.HasValue)
                ar.Write((int)taskId.Value);
            body(ref ar);

            PacketBuffer buffer = ar.GetBuffer;
            NetHeader header;
            header.m_size = (ushort)buffer.m_length;
            header.m_flags = 0;
            lock (m_sendLock)
            {
                if (m_encrypt != null)
                {
                    header.m_flags = NetHeader.ENCRYPTED;
                    m_encrypt.Encrypt(ref buffer.m_buffer, ref buffer.m_buffer, buffer.Offset + headerSize, buffer.m_length - headerSize);
                }
                header.Write(buffer.m_buffer, buffer.Offset);
                try
                {
                    m_socket.Send(buffer.m_buffer, buffer.Offset, buffer.m_length, SocketFlags.None);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        // Sends a packet class through its own Serialize(ref PacketWriter).
        public void Send(ushort protocol, object pkt, uint? taskId = null)
        {
            System.Reflection.MethodInfo serialize = pkt.GetType().GetMethod("Serialize");
            Send(protocol, (ref PacketWriter ar) => serialize.Invoke(pkt, new object[] { ar }), taskId);
        }

        public void Close()
        {
            try
            {
                m_socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            m_socket.Close();
        }
    }
}
