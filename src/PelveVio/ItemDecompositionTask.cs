/*
 * Sends a list of item ids to the host server for decomposition and forwards the reply. Execute
 * parses protocol 3509 into PKT_HS2C_DECOMPOSITION_ITEM, hands it to the host connection's
 * RPC_HS2C_DECOMPOSITION_ITEM and reports ER_Done.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveVio;

namespace PelveVio
{
    public class ItemDecompositionTask : TransactionTask
    {
        private List<ulong> m_itemlist = new List<ulong>();
        public ItemDecompositionTask(List<ulong> itemlist)
            : base(10000)
        {
            // The field keeps the caller's list reference and replaces the list from the
            // initializer, so any changes the caller makes before Start become part of the
            // request.
            m_itemlist = itemlist;
        }

        public override void Start()
        {
            // No request goes out while the host connection is not initialised.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_DECOMPOSITION_ITEM(Id, m_itemlist));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 3509)
            {
                HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM rpc = new HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM(ref reader);
                return HANDLE_HS2C_DECOMPOSITION_ITEM(ref rpc);
            }

            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_DECOMPOSITION_ITEM(ref HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_DECOMPOSITION_ITEM(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
