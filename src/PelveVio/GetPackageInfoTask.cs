/*
 * Requests package status info from the host server and forwards the reply. Start sends
 * SND_C2HS_GET_PACKAGE_STATUS_INFO with the task Id. Execute parses protocol 5502, hands it to the
 * host connection's RPC_HS2C_GET_PACKAGE_STATUS_INFO and returns ER_Done.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class GetPackageInfoTask : TransactionTask
    {
        public GetPackageInfoTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // If the host connection's init flag is false, Start returns without sending.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_PACKAGE_STATUS_INFO(Id));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 5502)
            {
                HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO rpc = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref reader);
                return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref rpc);
            }

            // Any protocol other than 5502 is ignored and reported as ER_Progress.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
