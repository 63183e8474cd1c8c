/*
 * Asks the host server for the mail list and completes on the end-of-list packet. Start sends
 * SND_C2HS_GET_MY_MAIL_LIST with the task Id. Execute only reads protocol 1504, forwards it to
 * RPC_HS2C_GET_MY_MAIL_LIST_END and reports ER_Done.
 */
using UnityEngine;


namespace PelveVio
{
    public class GetMyMailInfoTask : TransactionTask
    {
        int m_shopIndex;

        public GetMyMailInfoTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // No request is sent if the host connection has not completed init.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_MAIL_LIST(Id));
        }

        public override void Success()
        {
        }
        
        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 1504)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END rpc = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END(ref reader);
                return HANDLE_HS2C_GET_MY_MAIL_LIST_END(ref rpc);
            }

            // Other protocols, including the mail list protocols 1501 to 1503 that GetMyInfoTask
            // handles, are not parsed here and report ER_Progress.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_LIST_END(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_LIST_END(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
