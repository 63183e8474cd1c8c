/*
 * Waits for the host server's use-item reply and forwards it to the host connection's RPC handler.
 * Start is empty, so no request leaves from this class, and the item id, index and use count are
 * only kept in fields. The task ends when PG_HS2C_USE_ITEM arrives; every other protocol returns
 * ER_Progress and leaves it waiting.
 */
using TypeDefine;
namespace PelveVio
{
    public class UseItemTask : TransactionTask
    {
        private ulong m_itemID;
        private uint m_itemIndex;
        private int m_useCount;

        public UseItemTask(ulong itemID, uint itemIndex, int useCount)
            :base(10000ul)
        {
            m_itemID = itemID;
            m_itemIndex = itemIndex;
            m_useCount = useCount;
        }

        public override void Start()
        {
            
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
                case P2P_PROTOCOL_s.PG_HS2C_USE_ITEM:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_USE_ITEM(ref reader);
                        return HANDLE_HS2C_USE_ITEM(ref pkt);
                    }
                
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_USE_ITEM(ref HS_C_Packet.PKT_HS2C_USE_ITEM pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_USE_ITEM(ref pkt);

            // Returns ER_Done without reading the packet.
            return ETransactionResult.ER_Done;
        }
    }
}
