/*
 * Claims the reward for a challenge tower floor from the host server. Start sends the floor id
 * with the task's Id once the host connection has finished initialising, and sends nothing
 * otherwise. Execute ends the task only on PG_HS2C_REWARD_CHALLENGE_TOWER, after decoding it and
 * passing it to the host connection's RPC handler. All other protocols return ER_Progress, so the
 * task keeps waiting.
 */
namespace PelveVio
{
    public class RewardChallengeTowerTask : TransactionTask
    {
        private ushort m_floorId;

        public RewardChallengeTowerTask(ushort floorId)
            :base(10000ul)
        {
            m_floorId = floorId;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_CHALLENGE_TOWER(Id, m_floorId));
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
                case P2P_PROTOCOL_s.PG_HS2C_REWARD_CHALLENGE_TOWER:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_REWARD_CHALLENGE_TOWER(ref reader);
                        return HANDLE_HS2C_REWARD_CHALLENGE_TOWER(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        /// <summary>
        /// Completes the task regardless of the packet's contents.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_REWARD_CHALLENGE_TOWER(ref HS_C_Packet.PKT_HS2C_REWARD_CHALLENGE_TOWER pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_REWARD_CHALLENGE_TOWER(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
