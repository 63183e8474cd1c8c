/*
 * Asks the host server for the event list and finishes when the end marker arrives. Protocol 5004
 * is handled without reading the packet body: the reader is not passed on, RPC_HS2C_GET_EVENT_END
 * takes no arguments, and ER_Done is then reported.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetEventListTask : TransactionTask
    {
        public GetEventListTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // Without a completed host connection init, nothing is sent.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_EVENT_LIST(Id));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 5004)
            {
                return HANDLE_HS2C_GET_EVENT_END();
            }


            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_EVENT_END()
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_EVENT_END();
            return ETransactionResult.ER_Done;
        }
    }
}
