/*
 * Requests world entry for a floor from the host server and passes the server's replies to the
 * host connection. Start sends the task Id and floor id. Execute then accepts two protocols: 3010
 * drop item counts, which are forwarded and keep the task in progress, and 3001, which is
 * forwarded and finishes it.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    /**
	 * 던전에 입장할때 시도 하하는 작업
	 */
    public class EnterWorldTask : TransactionTask
    {
        private ushort m_areaId;
        private ushort m_floorId;
        private int m_getExp;

        public EnterWorldTask(ushort areaId, ushort floorId)
            : base(10000)
        {
            m_areaId = areaId;
            m_floorId = floorId;
        }

        public override void Start()
        {
            // With the host connection not yet initialised, Start returns and no request is sent.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_WORLD(Id, m_floorId));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 3001)
            {
                HS_C_Packet.PKT_HS2C_ENTER_WORLD rpc = new HS_C_Packet.PKT_HS2C_ENTER_WORLD(ref reader);
                return HANDLE_HS2C_ENTER_WORLD(ref rpc);
            }
            else if (protocol == 3010)
            {
                HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT rpc = new HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT(ref reader);
                return HANDLE_HS2C_DROP_ITEM_COUNT(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_ENTER_WORLD(ref HS_C_Packet.PKT_HS2C_ENTER_WORLD pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_WORLD(ref pkt);
            return ETransactionResult.ER_Done;
        }

        public ETransactionResult HANDLE_HS2C_DROP_ITEM_COUNT(ref HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_DROP_ITEM_COUNT(ref pkt);
            // Returning ER_Progress lets several 3010 packets be forwarded before 3001; for
            // example, replies 3010, 3010, 3001 give Progress, Progress, Done.
            return ETransactionResult.ER_Progress;
        }

    }
}
