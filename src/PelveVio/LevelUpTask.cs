/*
 * Waits for the host server's level-up packet and forwards it to the host connection's RPC
 * handler. Start is empty, so this task sends nothing and only reacts when a PG_HS2C_LEVEL_UP
 * packet arrives. That packet finishes the task, and anything else returns ER_Progress.
 */
namespace PelveVio
{
    public class LevelUpTask : TransactionTask
    {
        private int m_accumExp;

        public LevelUpTask(int accumExp)
            :base(10000ul)
        {
            m_accumExp = accumExp;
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
                case P2P_PROTOCOL_s.PG_HS2C_LEVEL_UP:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_LEVEL_UP(ref reader);
                        return HANDLE_HS2C_LEVEL_UP(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        /// <summary>
        /// Reached only from Execute, after the packet has been decoded from the reader.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_LEVEL_UP(ref HS_C_Packet.PKT_HS2C_LEVEL_UP pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_LEVEL_UP(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
