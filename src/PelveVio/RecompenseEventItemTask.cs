/*
 * Claims the event reward for one day index of an event from the host server. Start sends the
 * event id and day index with the task's Id, but only after the host connection has finished
 * initialising. Execute waits for PG_HS2C_GET_REWARD_EVENT_ITEM, decodes it from the reader, hands
 * it to the host connection's RPC handler and reports the task done. All other protocols return
 * ER_Progress.
 */
namespace PelveVio
{
    public class RecompenseEventItemTask : TransactionTask
    {
        private ulong m_eventId;
        private int m_dayIndex;

        public RecompenseEventItemTask(ulong eventId, int dayIndex)
            :base(10000ul)
        {
            m_eventId = eventId;
            m_dayIndex = dayIndex;
        }

        public override void Start()
        {
            // When the connection is not ready the method returns silently, and nothing in this
            // class sends the request later.
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_REWARD_EVENT_ITEM(Id, m_eventId, m_dayIndex));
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
                case P2P_PROTOCOL_s.PG_HS2C_GET_REWARD_EVENT_ITEM:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM(ref reader);
                        return HANDLE_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GET_REWARD_EVENT_ITEM(ref HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
