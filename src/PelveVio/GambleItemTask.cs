/*
 * Sends a gamble request for the gamble index given at construction to the host server and
 * forwards the reply. Execute reacts only to protocol 2512, parsing it into PKT_HS2C_GAMBLE_ITEM
 * and passing it to the host connection's RPC_HS2C_GAMBLE_ITEM before reporting ER_Done.
 */
namespace PelveVio
{
    public class GambleItemTask : TransactionTask
    {
        int m_gambleIndex;
        public GambleItemTask(int gambleIndex)
            : base(10000)
        {
            m_gambleIndex = gambleIndex;
        }

        public override void Start()
        {
            // If the host connection is not initialised, Start returns and the gamble request is
            // not sent.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GAMBLE_ITEM(Id, m_gambleIndex));
        }

        public override void Success()
        {
        }
        
        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 2512)
            {
                HS_C_Packet.PKT_HS2C_GAMBLE_ITEM rpc = new HS_C_Packet.PKT_HS2C_GAMBLE_ITEM(ref reader);
                return HANDLE_HS2C_GAMBLE_ITEM(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GAMBLE_ITEM(ref HS_C_Packet.PKT_HS2C_GAMBLE_ITEM pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GAMBLE_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
