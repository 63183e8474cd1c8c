/*
 * Requests the reward for an achievement type from the host server and waits for the matching
 * reply. Start sends the achievement type, tagged with the task's Id, only when the host
 * connection has finished initialising; otherwise it returns and nothing goes out. Execute ends
 * the task only on PG_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE, after forwarding the decoded packet to
 * the host connection's RPC handler. Other protocols return ER_Progress.
 */
namespace PelveVio
{
    public class ReceiveAchievementRecompenseTask : TransactionTask
    {
        private int m_achieveType;

        public ReceiveAchievementRecompenseTask(int achieveType)
            :base(10000ul)
        {
            m_achieveType = achieveType;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(Id, m_achieveType));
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
                case P2P_PROTOCOL_s.PG_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref reader);
                        return HANDLE_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);

            // Reports ER_Done without inspecting anything in the packet.
            return ETransactionResult.ER_Done;
        }
    }
}
