/*
 * Sends a developer variant of the enter-world request to the front server, carrying the vendor
 * type, vendor id, email and name captured at construction. The reply is protocol 503, parsed into
 * the same PKT_FR2C_ENTER_W2_WORLD type that EnterW2WorldTask handles and forwarded to the
 * front-server connection, after which the task reports ER_Done.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class EnterW2WorldDevTask : TransactionTask
    {
        private byte m_vendorType;
        private string m_vendorId;
        private string m_email;
        private string m_name;

        public EnterW2WorldDevTask(byte vendorType, string vendorId, string email, string name)
            : base(10000)
        {
            m_vendorType = vendorType;
            m_vendorId = vendorId;
            m_email = email;
            m_name = name;
        }

        public override void Start()
        {
            // Unlike the host-server tasks, Start sends at once, with no init check on the
            // front-server connection.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(new FR_C_Packet.SND_C2FR_DEV_ENTER_W2_WORLD(Id, m_vendorType, m_vendorId, m_email, m_name));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 503)
            {
                FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD rpc = new FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD(ref reader);
                return HANDLE_FR2C_ENTER_W2_WORLD(ref rpc);
            }
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_FR2C_ENTER_W2_WORLD(ref FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_ENTER_W2_WORLD(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
