/*
 * Claims the reward of one quest, by quest index, from the host server. Start sends the index,
 * tagged with the task's Id, only after the host connection reports its initialisation complete.
 * Execute decodes PG_HS2C_REWARD_QUEST, hands it to the host connection's RPC handler and returns
 * ER_Done. Every other protocol returns ER_Progress, so the task keeps waiting.
 */
namespace PelveVio
{
    public class RewardQuestTask : TransactionTask
    {
        private int m_questIndex;

        public RewardQuestTask(int questIndex)
            : base(10000ul)
        {
            m_questIndex = questIndex;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_QUEST(Id, m_questIndex));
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
                case P2P_PROTOCOL_s.PG_HS2C_REWARD_QUEST:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_REWARD_QUEST(ref reader);
                        return HANDLE_HS2C_REWARD_QUEST(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_REWARD_QUEST(ref HS_C_Packet.PKT_HS2C_REWARD_QUEST pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_REWARD_QUEST(ref pkt);

            // Done is reported whatever the packet holds.
            return ETransactionResult.ER_Done;
        }
    }
}
