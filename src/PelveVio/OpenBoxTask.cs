/*
 * Asks the host server to open a random box item and processes the several packets that come back.
 * Start sends the box's item id once the host connection is initialised. Storage stack item and
 * current money packets are each forwarded to the host connection's RPC handler but return
 * ER_Progress, so the task stays open. Only the PG_HS2C_OPEN_RANDOM_BOX packet returns ER_Done and
 * finishes it.
 */
using TypeDefine;
namespace PelveVio
{
    public class OpenBoxTask : TransactionTask
    {
        private ulong m_itemID;

        public OpenBoxTask(ulong itemID)
            :base(10000ul)
        {
            m_itemID = itemID;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_OPEN_RANDOM_BOX(Id, m_itemID));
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
                case P2P_PROTOCOL_s.PG_HS2C_GET_MY_STORAGE_STACK_ITEMS:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref reader);
                        return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);
                    }
                case P2P_PROTOCOL_s.PK_HS2C_CURRENT_MONEY:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY(ref reader);
                        return HANDLE_HS2C_CURRENT_MONEY(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_OPEN_RANDOM_BOX:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX(ref reader);
                        return HANDLE_HS2C_OPEN_RANDOM_BOX(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);

            // Returns ER_Progress rather than ER_Done, because the storage update is an
            // intermediate step and the task still waits for the box result.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_CURRENT_MONEY(ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY(ref pkt);

            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_OPEN_RANDOM_BOX(ref HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_OPEN_RANDOM_BOX(ref pkt);

            // The box result is the only packet that completes this task.
            return ETransactionResult.ER_Done;
        }
    }
}
