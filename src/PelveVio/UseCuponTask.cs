/*
 * Sends a cupon string to the host server and completes when its reply is handled. Start sends the
 * string with the task's Id, but only after the host connection reports its initialisation
 * complete. Execute decodes PG_HS2C_USE_CUPON, forwards it to the host connection's RPC handler
 * and returns ER_Done. Any other protocol returns ER_Progress, so the task keeps waiting.
 */
using TypeDefine;
namespace PelveVio
{
    public class UseCuponTask : TransactionTask
    {
        private string m_cuponString;

        public UseCuponTask(string cuponString)
            :base(10000ul)
        {
            // Stored as passed, with no null or empty check before Start sends it.
            m_cuponString = cuponString;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USE_CUPON(Id, m_cuponString));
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
                case P2P_PROTOCOL_s.PG_HS2C_USE_CUPON:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_USE_CUPON(ref reader);
                        return HANDLE_HS2C_USE_CUPON(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_USE_CUPON(ref HS_C_Packet.PKT_HS2C_USE_CUPON pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_USE_CUPON(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
