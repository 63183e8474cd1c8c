/*
 * Asks the host server to equip a mercenary into a slot and forwards the answer. Execute accepts
 * only protocol 6501, parses it, passes it to the host connection's RPC_HS2C_EQUIP_MERCENARY and
 * reports ER_Done; other protocols report ER_Progress.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class EquipMercenaryTask : TransactionTask
    {
        private int m_equipSlot;
        private ulong m_mercenaryId;
        public EquipMercenaryTask(int equipSlot, ulong mercenaryId)
            : base(10000)
        {
            m_equipSlot = equipSlot;
            m_mercenaryId = mercenaryId;
        }

        public override void Start()
        {
            // Start sends nothing until the host connection reports init complete.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            // The packet takes the mercenary id before the slot, which is the reverse of the
            // constructor's parameter order.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_EQUIP_MERCENARY(Id, m_mercenaryId, m_equipSlot));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 6501)
            {
                HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY rpc = new HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY(ref reader);
                return HANDLE_HS2C_EQUIP_MERCENARY(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_EQUIP_MERCENARY(ref HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_EQUIP_MERCENARY(ref pkt);
            return ETransactionResult.ER_Done;

        }
    }
}
