/*
 * Asks the host server to put an item into an equip slot and forwards the reply. Start sends the
 * task Id, slot and item id in that order. Execute turns protocol 3511 into PKT_HS2C_EQUIP_ITEM,
 * hands it to the host connection's RPC_HS2C_EQUIP_ITEM and reports ER_Done.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class EquipItemTask : TransactionTask
    {
        private ushort m_equipSlot;
        private ulong m_itemId;

        public EquipItemTask(ushort equipSlot, ulong itemId)
            : base(10000)
        {
            m_equipSlot = equipSlot;
            m_itemId = itemId;
        }

        public override void Start()
        {
            // No request is sent while the host connection's init flag is false.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_EQUIP_ITEM(Id, m_equipSlot, m_itemId));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 3511)
            {
                HS_C_Packet.PKT_HS2C_EQUIP_ITEM rpc = new HS_C_Packet.PKT_HS2C_EQUIP_ITEM(ref reader);
                return HANDLE_HS2C_EQUIP_ITEM(ref rpc);
            }

            // Protocols other than 3511 are not parsed and return ER_Progress.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_EQUIP_ITEM(ref HS_C_Packet.PKT_HS2C_EQUIP_ITEM pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_EQUIP_ITEM(ref pkt);
            return ETransactionResult.ER_Done;

        }
    }
}
