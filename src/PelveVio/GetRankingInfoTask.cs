/*
 * Asks the host server for the ranking of the given rank type and forwards the reply. Execute
 * accepts protocol 4503, parses it into PKT_HS2C_GET_RANKING, passes it to the host connection's
 * RPC_HS2C_GET_RANKING and reports ER_Done.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class GetRankingInfoTask : TransactionTask
    {
        int m_rankType;
        public GetRankingInfoTask(int rankType)
            : base(10000)
        {
            m_rankType = rankType;
        }

        public override void Start()
        {
            // Unlike the other host-server tasks here, Start sends without checking
            // m_isInitComplete.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_RANKING(Id, m_rankType));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 4503)
            {
                HS_C_Packet.PKT_HS2C_GET_RANKING rpc = new HS_C_Packet.PKT_HS2C_GET_RANKING(ref reader);
                return HANDLE_HS2C_GET_RANKING(ref rpc);
            }
            // Other protocols report ER_Progress.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_RANKING(ref HS_C_Packet.PKT_HS2C_GET_RANKING pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_RANKING(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
