/*
 * Builds one outgoing packet in a byte array that grows as needed. Each Write reserves room at the
 * end through Take and stores the value little-endian. A caller such as TcpNetManager.Send may
 * preset m_length to leave room for a header, then reads the finished bytes from GetBuffer.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace PelveVio
{
    // The bytes of one packet being written: m_buffer[Offset .. Offset + m_length).
    public class PacketBuffer
    {
        public byte[] m_buffer;
        public int m_length;
        /// <summary>
        /// Always 0, so the packet starts at the array's first byte.
        /// </summary>
        public int Offset { get { return 0; } }
    }

    // Writes a packet field by field in the format PacketReader reads.
    public struct PacketWriter
    {
        /// <summary>
        /// This is a class reference inside a struct, so copies of a writer share one buffer and
        /// one length.
        /// </summary>
        private PacketBuffer m_packet;

        public PacketWriter(int bufferSize)
        {
            m_packet = new PacketBuffer();
            m_packet.m_buffer = new byte[bufferSize];
        }

        public PacketBuffer GetBuffer { get { return m_packet; } }

        private Span<byte> Take(int count)
        {
            int end = m_packet.Offset + m_packet.m_length + count;
            if (end > m_packet.m_buffer.Length)
                Array.Resize(ref m_packet.m_buffer, Math.Max(end, m_packet.m_buffer.Length * 2));
            Span<byte> span = new Span<byte>(m_packet.m_buffer, m_packet.Offset + m_packet.m_length, count);
            m_packet.m_length += count;
            return span;
        }

        public void Write(bool value) { Take(1)[0] = (byte)(value ? 1 : 0); }
        public void Write(byte value) { Take(1)[0] = value; }
        public void Write(short value) { BinaryPrimitives.WriteInt16LittleEndian(Take(2), value); }
        public void Write(ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(Take(2), value); }
        public void Write(int value) { BinaryPrimitives.WriteInt32LittleEndian(Take(4), value); }
        public void Write(uint value) { BinaryPrimitives.WriteUInt32LittleEndian(Take(4), value); }
        public void Write(long value) { BinaryPrimitives.WriteInt64LittleEndian(Take(8), value); }
        public void Write(ulong value) { BinaryPrimitives.WriteUInt64LittleEndian(Take(8), value); }
        public void Write(float value) { BinaryPrimitives.WriteSingleLittleEndian(Take(4), value); }

        public void Write(string value)
        {
            // A null string is written as an empty one: a zero length and no bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            Write((short)bytes.Length);
            bytes.CopyTo(Take(bytes.Length));
        }
    }
}
