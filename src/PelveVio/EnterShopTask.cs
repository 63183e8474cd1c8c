/*
 * Asks the host server to enter the shop: Start sends a request carrying the task's Id, and
 * Execute parses only protocol 2502, forwards it to the host connection's RPC_HS2C_ENTER_SHOP and
 * reports ER_Done.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class EnterShopTask : TransactionTask
    {
        public EnterShopTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // Nothing is sent while the host connection's init flag is false, and Start does not
            // retry by itself.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_SHOP(Id));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 2502)
            {
                HS_C_Packet.PKT_HS2C_ENTER_SHOP rpc = new HS_C_Packet.PKT_HS2C_ENTER_SHOP(ref reader);
                return HANDLE_HS2C_ENTER_SHOP(ref rpc);
            }

            // Any other protocol leaves the task at ER_Progress.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_ENTER_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_SHOP pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_SHOP(ref pkt);
            return ETransactionResult.ER_Done;

        }
    }
}
