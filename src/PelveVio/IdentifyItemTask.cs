/*
 * Asks the host server to identify one item and forwards the replies. Start sends the task Id and
 * item id. Execute forwards protocol 1008 storage non-stack item packets with ER_Progress and ends
 * on protocol 3501, whose packet goes to RPC_HS2C_IDENTIFY_ITEM before ER_Done is reported.
 */
namespace PelveVio
{
    public class IdentifyItemTask : TransactionTask
    {
        ulong m_itemId;

        public IdentifyItemTask(ulong itemId)
            : base(10000) 
        {
            m_itemId = itemId;
        }

        public override void Start()
        {
            // No identify request is sent until the host connection reports init complete.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_IDENTIFY_ITEM(Id, m_itemId));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            // The 1008 branch reuses the packet type and RPC that GetMyInfoTask uses for the same
            // protocol; for replies 1008 then 3501, the results are ER_Progress, then ER_Done.
            if (protocol == 1008)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS rpc = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref reader);
                return HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref rpc);
            }
            else if (protocol == 3501)
            {
                HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM rpc = new HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM(ref reader);
                return HANDLE_HS2C_IDENTIFY_ITEM(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_IDENTIFY_ITEM(ref HS_C_Packet.PKT_HS2C_IDENTIFY_ITEM pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_IDENTIFY_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
