namespace PelveVio
{
    // A request the client sends: TcpNetManager.Send writes it behind the header and the sequence number.
    public interface ISND
    {
        /// <summary>
        /// Send encrypts only when this equals (byte)eSND_FLAG.ENCRYPT; any other value goes out
        /// plain.
        /// </summary>
        byte IsEncrypt();
        /// <summary>
        /// Initial capacity only: PacketWriter grows past it.
        /// </summary>
        int GetBufferSize();
        void RPC(ref PacketWriter ar);
    }

    // What ISND.IsEncrypt returns. ENCRYPT: sent RC4-encrypted (only ever sent after the key exchange);
    // 0 and DYNAMIC (front CHECK_VERSION, sent before any key exists): sent plain.
    public enum eSND_FLAG : byte
    {
        ENCRYPT = 1,
        DYNAMIC = 2,
    }
}
