/*
 * Sends a hero index and nickname to the host server and forwards the reply. Execute parses
 * protocol 505 into PKT_HS2C_INIT_NEW_VI, passes it to the host connection's RPC_HS2C_INIT_NEW_VI
 * and reports ER_Done; other protocols report ER_Progress.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class InitNewViTask : TransactionTask
    {
        uint m_heroIndex;
        string m_nickName;
        public InitNewViTask(uint heroIndex, string nickName)
            : base(10000)
        {
            m_heroIndex = heroIndex;
            m_nickName = nickName;
        }

        public override void Start()
        {
            // Start sends nothing while the host connection's init flag is false.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            // The request carries the task Id, then the hero index and nickname in constructor
            // order.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_INIT_NEW_VI(Id, m_heroIndex, m_nickName));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 505)
            {
                HS_C_Packet.PKT_HS2C_INIT_NEW_VI rpc = new HS_C_Packet.PKT_HS2C_INIT_NEW_VI(ref reader);
                return HANDLE_HS2C_INIT_NEW_VI(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_INIT_NEW_VI(ref HS_C_Packet.PKT_HS2C_INIT_NEW_VI pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_INIT_NEW_VI(ref pkt);
            return ETransactionResult.ER_Done;

        }
    }
}
