using System.Buffers.Binary;

namespace PelveVio
{
    // The 4 bytes in front of every packet, little-endian:
    // ushort size  = whole packet length, header included;
    // ushort flags = bit 0 (ENCRYPTED): the bytes after the header are RC4-encrypted.
    public struct NetHeader
    {
        /// <summary>
        /// Mask for bit 0 of m_flags; other bits are ignored by the checks.
        /// </summary>
        public const ushort ENCRYPTED = 1;

        public ushort m_size;
        public ushort m_flags;

        public static int GetSizeOf()
        {
            // Two ushorts; must match the byte count Read and Write touch.
            return 4;
        }

        /// <summary>
        /// Needs 4 bytes from offset; with fewer the span constructor throws.
        /// </summary>
        public static NetHeader Read(byte[] buffer, int offset)
        {
            NetHeader header;
            // Example: bytes 10 00 01 00 give m_size 16 and m_flags 1 (encrypted).
            header.m_size = BinaryPrimitives.ReadUInt16LittleEndian(new System.ReadOnlySpan<byte>(buffer, offset, 2));
            header.m_flags = BinaryPrimitives.ReadUInt16LittleEndian(new System.ReadOnlySpan<byte>(buffer, offset + 2, 2));
            return header;
        }

        public void Write(byte[] buffer, int offset)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(new System.Span<byte>(buffer, offset, 2), m_size);
            BinaryPrimitives.WriteUInt16LittleEndian(new System.Span<byte>(buffer, offset + 2, 2), m_flags);
        }
    }

    // First field after the header of a server->client packet: MT_TASK packets carry an int32 transaction id next.
    public enum eMSG_TYPE : ushort
    {
        MT_NONE = 0,
        MT_TASK = 1,
    }
}
