/*
 * Handles the host server's re-login reply by decoding it and passing it to the host connection's
 * RPC handler, which finishes the task. Start is empty, so no request is sent from here, and the
 * values given to the constructor are held in fields that nothing in this class sends. Any
 * protocol other than PG_HS2C_USER_RE_LOGIN returns ER_Progress, and the task keeps waiting.
 */
using TypeDefine;
namespace PelveVio
{
    public class ReLoginTask : TransactionTask
    {
        private ulong m_accountID;
        private uint m_hostRoomId;
        private string m_gamToken;
        private string m_userId;
        public ReLoginTask(ulong accountID, uint hostRoomId, string gamToken, string userId)
            :base(10000ul)
        {
            m_accountID = accountID;
            m_hostRoomId = hostRoomId;
            m_gamToken = gamToken;
            m_userId = userId;
        }

        public override void Start()
        {

        }

        public override void Success()
        {

        }

        public override void Error()
        {

        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            switch ((P2P_PROTOCOL_s)protocol)
            {
                case P2P_PROTOCOL_s.PG_HS2C_USER_RE_LOGIN:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_USER_RE_LOGIN(ref reader);
                        return HANDLE_HS2C_USER_RE_LOGIN(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        /// <summary>
        /// Returns ER_Done whatever the packet contains.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_USER_RE_LOGIN(ref HS_C_Packet.PKT_HS2C_USER_RE_LOGIN pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_USER_RE_LOGIN(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
