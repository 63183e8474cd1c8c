/*
 * Claims the item attached to one mail from the host server and passes on the updates the server
 * sends back. Start sends the mail id once the host connection is initialised. Execute decodes
 * five packet types. Current money, storage stack items, storage non-stack items and the mercenary
 * list are each forwarded to the host connection's RPC handler and return ER_Progress, which keeps
 * the task open. Only PG_HS2C_RECEIVE_MAIL_ITEM returns ER_Done, so it is the packet that ends the
 * transaction.
 */
using TypeDefine;
namespace PelveVio
{
    public class ReceiveMailItemTask : TransactionTask
    {
        private ulong m_mailId;

        public ReceiveMailItemTask(ulong mailId)
            :base(10000ul)
        {
            m_mailId = mailId;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RECEIVE_MAIL_ITEM(Id, m_mailId));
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
                // The order of the cases does not matter, because each protocol value maps to
                // exactly one packet type and handler.
                case P2P_PROTOCOL_s.PK_HS2C_CURRENT_MONEY:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY(ref reader);
                        return HANDLE_HS2C_CURRENT_MONEY(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_GET_MY_STORAGE_STACK_ITEMS:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref reader);
                        return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);
                    }
                // Non-stack storage items arrive in a packet separate from the stacked ones and
                // are forwarded through their own RPC call.
                case P2P_PROTOCOL_s.PG_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref reader);
                        return HANDLE_HS2C_GET_MY_NONSTORAGE_STACK_ITEMS(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_GET_MERCENARY_LIST:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MERCENARY_LIST(ref reader);
                        return HANDLE_HS2C_GET_MERCENARY_LIST(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_RECEIVE_MAIL_ITEM:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_RECEIVE_MAIL_ITEM(ref reader);
                        return HANDLE_HS2C_RECEIVE_MAIL_ITEM(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        /// <summary>
        /// The money update is intermediate: returning ER_Progress keeps the task waiting for the
        /// mail result.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_CURRENT_MONEY(ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_NONSTORAGE_STACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        /// <summary>
        /// The mercenary list is forwarded as well, also without completing the task.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_GET_MERCENARY_LIST pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MERCENARY_LIST(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        /// <summary>
        /// Returning ER_Done here ends the task; the packets handled above only forward data while
        /// the task stays open.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_RECEIVE_MAIL_ITEM(ref HS_C_Packet.PKT_HS2C_RECEIVE_MAIL_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_RECEIVE_MAIL_ITEM(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
