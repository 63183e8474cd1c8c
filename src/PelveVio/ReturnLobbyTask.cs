/*
 * Reports the end of a run to the host server and handles what comes back. The report carries the
 * return type, floor, gained experience and gold, monster kill info and collected items. Start
 * sends all of it once the host connection is initialised. Storage non-stack and stack item
 * packets are forwarded to the host connection's RPC handler and return ER_Progress, keeping the
 * task open. The PG_HS2C_RETURN_LOBBY packet is forwarded and returns ER_Done, ending the task.
 */
using System.Collections.Generic;
using TypeDefine;
namespace PelveVio
{
    public class ReturnLobbyTask : TransactionTask
    {
        private byte m_returnType;
        private ushort m_floorId;
        private int m_getExp;
        private int m_getGold;
        private int m_itemTotalCount;
        /// <summary>
        /// Both initialisers are overwritten by the constructor, so these fields hold whatever the
        /// caller passed, including null.
        /// </summary>
        private MonsterKillInfo m_killInfo = new MonsterKillInfo();
        private List<W2SimpleItem> m_items = new List<W2SimpleItem>();

        /// <summary>
        /// items is passed by ref, but only its reference is stored; the caller's list object, not
        /// a copy, is what Start sends.
        /// </summary>
        public ReturnLobbyTask(byte returnType, ushort floorId, int getExp, int getGold, ref List<W2SimpleItem> items, MonsterKillInfo killInfo)
            :base(10000ul)
        {
            m_floorId = floorId;
            m_getExp = getExp;
            m_getGold = getGold;
            m_returnType = returnType;
            m_items = items;
            m_killInfo = killInfo;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            // The packet takes the kill info before the items, an order that differs from the
            // constructor's parameters.
            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RETURN_LOBBY(Id, m_returnType, m_floorId, m_getExp, m_getGold, m_killInfo, m_items));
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
                case P2P_PROTOCOL_s.PG_HS2C_RETURN_LOBBY:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_RETURN_LOBBY(ref reader);
                        return HANDLE_HS2C_RETURN_LOBBY(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref reader);
                        return HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_GET_MY_STORAGE_STACK_ITEMS:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref reader);
                        return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);
                    }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_RETURN_LOBBY(ref HS_C_Packet.PKT_HS2C_RETURN_LOBBY pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_RETURN_LOBBY(ref pkt);

            return ETransactionResult.ER_Done;
        }
        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        /// <summary>
        /// Stack items are an intermediate update; returning ER_Progress keeps the task waiting for
        /// the lobby reply.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);

            return ETransactionResult.ER_Progress;
        }

    }
}
