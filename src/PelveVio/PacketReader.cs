using System;
using System.Buffers.Binary;
using System.Text;

namespace PelveVio
{
    // Reads a packet body field by field: little-endian numbers, bool as one byte,
    // string as an int16 byte length followed by that many UTF-8 bytes (like KDataManager's table reader).
    public struct PacketReader
    {
        /// <summary>
        /// Struct: pass it by ref, since a copy keeps its own m_offset and reads the same bytes
        /// again.
        /// </summary>
        private byte[] m_buffer;
        private int m_offset;   // next byte to read
        private int m_size;     // end of valid data in m_buffer

        public PacketReader(ref byte[] buffer, int offset, int size)
        {
            m_buffer = buffer;
            m_offset = offset;
            m_size = size;
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            // Slicing inside m_size means reading past the valid data throws instead of returning
            // stale buffer bytes.
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(m_buffer, 0, m_size).Slice(m_offset, count);
            // Advances only after the slice succeeded.
            m_offset += count;
            return span;
        }

        /// <summary>
        /// Any nonzero byte reads as true.
        /// </summary>
        public void Read(out bool value) { value = Take(1)[0] != 0; }
        public void Read(out byte value) { value = Take(1)[0]; }
        public void Read(out short value) { value = BinaryPrimitives.ReadInt16LittleEndian(Take(2)); }
        public void Read(out ushort value) { value = BinaryPrimitives.ReadUInt16LittleEndian(Take(2)); }
        public void Read(out int value) { value = BinaryPrimitives.ReadInt32LittleEndian(Take(4)); }
        public void Read(out uint value) { value = BinaryPrimitives.ReadUInt32LittleEndian(Take(4)); }
        public void Read(out long value) { value = BinaryPrimitives.ReadInt64LittleEndian(Take(8)); }
        public void Read(out ulong value) { value = BinaryPrimitives.ReadUInt64LittleEndian(Take(8)); }
        public void Read(out float value) { value = BinaryPrimitives.ReadSingleLittleEndian(Take(4)); }

        public void Read(out string value)
        {
            short length;
            // The int16 length prefix is consumed even when the string is empty.
            Read(out length);
            // Length 0 or negative gives string.Empty and reads no further bytes. Example: 03 00
            // 61 62 63 gives "abc" and consumes 5 bytes.
            value = length > 0 ? Encoding.UTF8.GetString(Take(length)) : string.Empty;
        }
    }
}
