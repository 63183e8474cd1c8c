/*
 * Each Encrypt call moves m_i, m_j and the permutation forward, so every output byte depends on
 * all the bytes processed before it.
 */
namespace PelveVio
{
    // RC4 stream cipher. The key stream carries on from one call to the next,
    // so one object serves one direction of one connection.
    public class Arc4
    {
        private byte[] m_state = new byte[256];
        private int m_i;
        private int m_j;

        public Arc4(ref byte[] key, int length)
        {
            for (int i = 0; i < 256; ++i)
                m_state[i] = (byte)i;

            int j = 0;
            for (int i = 0; i < 256; ++i)
            {
                // The key bytes repeat in a cycle, so length must be positive (or the modulo
                // throws) and no larger than the key.
                j = (j + m_state[i] + key[i % length]) & 0xff;
                Swap(i, j);
            }
        }

        private void Swap(int a, int b)
        {
            byte t = m_state[a];
            m_state[a] = m_state[b];
            m_state[b] = t;
        }

        public void Encrypt(ref byte[] src, ref byte[] dst, int offset, int length)
        {
            for (int n = offset; n < offset + length; ++n)
            {
                m_i = (m_i + 1) & 0xff;
                m_j = (m_j + m_state[m_i]) & 0xff;
                Swap(m_i, m_j);
                // Each byte is read from src before dst is written at the same index, so src and
                // dst may be the same array.
                dst[n] = (byte)(src[n] ^ m_state[(m_state[m_i] + m_state[m_j]) & 0xff]);
            }
        }

        public void Decrypt(ref byte[] src, ref byte[] dst, int offset, int length)
        {
            // XOR with the same key stream undoes itself, so the decrypting object needs the same
            // key and the same bytes in the same order.
            Encrypt(ref src, ref dst, offset, length);
        }
    }
}
