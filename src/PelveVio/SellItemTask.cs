/*
 * Asks the host server to sell a list of items given by their ulong ids. Start sends the whole
 * list with the task's Id once the host connection has finished initialising. Execute completes
 * the task only when PG_HS2C_SELL_ITEM arrives, after forwarding the decoded packet to the host
 * connection's RPC handler; other protocols return ER_Progress.
 */
using System.Collections.Generic;
using TypeDefine;
namespace PelveVio
{
    public class SellItemTask : TransactionTask
    {
        private List<ulong> m_itemlist = new List<ulong>();

        public SellItemTask(List<ulong> itemlist) : base(10000ul)
        {
            // The caller's list object is kept, not copied, so changes made to it before Start
            // runs are sent.
            m_itemlist = itemlist;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;
            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_SELL_ITEM(Id, m_itemlist));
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
                case P2P_PROTOCOL_s.PG_HS2C_SELL_ITEM:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_SELL_ITEM(ref reader);
                        return HANDLE_HS2C_SELL_ITEM(ref pkt);
                    }
               
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_SELL_ITEM(ref HS_C_Packet.PKT_HS2C_SELL_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_SELL_ITEM(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
