/*
 * Requests the player's item info from the host server and forwards the reply. Start sends only
 * the task Id. Execute parses protocol 1017 into PKT_HS2C_GET_MY_ITEM_INFO, passes it to the host
 * connection's RPC_HS2C_GET_MY_ITEM_INFO and reports ER_Done, while any other protocol reports
 * ER_Progress.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetMyItemInfoTask : TransactionTask
    {
        public GetMyItemInfoTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // Start does nothing until the host connection's init flag is set.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_ITEM_INFO(Id));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            // Only 1017 is read from the reader; other packets are left untouched.
            if (protocol == 1017)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO rpc = new HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO(ref reader);
                return HANDLE_HS2C_GET_MY_ITEM_INFO(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_ITEM_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_ITEM_INFO(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
