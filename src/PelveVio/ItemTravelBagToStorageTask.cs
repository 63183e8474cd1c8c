/*
 * Asks the host server to move the listed items, named by ulong ids, from the travel bag to
 * storage. Start sends the request, tagged with the task's Id, only once the host connection
 * reports its initialisation complete. Execute then receives incoming packets. The matching reply
 * is decoded, handed to the host connection's RPC handler and ends the task, while any other
 * protocol leaves it in progress.
 */
using System.Collections.Generic;
using TypeDefine;

namespace PelveVio
{
    public class ItemTravelBagToStorageTask : TransactionTask
    {
        private List<ulong> m_itemlist = new List<ulong>();

        public ItemTravelBagToStorageTask(List<ulong> itemlist) : base(10000ul)
        {
            // Stores the caller's list itself, not a copy, so edits the caller makes before Start
            // runs are what gets sent.
            m_itemlist = itemlist;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;
            
            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_TRAVELBAG_TO_STORAGE_ITEM(Id, m_itemlist));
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
                case P2P_PROTOCOL_s.PG_HS2C_TRAVELBAG_TO_STORAGE_ITEM:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref reader);
                        return HANDLE_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pkt);
                    }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
