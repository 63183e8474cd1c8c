/*
 * Requests entry to the W2 world from the front server using the vendor type, token, email and
 * user id captured at construction. Execute waits for protocol 503, parses it and passes it to the
 * front-server connection's RPC_FR2C_ENTER_W2_WORLD, then reports ER_Done; any other protocol
 * returns ER_Progress.
 */
using UnityEngine;
using PelveVio;

namespace PelveVio
{
    public class EnterW2WorldTask : TransactionTask
    {
        private byte m_vendorType;
        private string m_autoToken;
        private string m_email;
        private string m_userID;

        public EnterW2WorldTask(byte vendorType, string autoToken, string email, string userID)
            : base(10000)
        {
            m_vendorType = vendorType;
            m_autoToken = autoToken;
            m_email = email;
            m_userID = userID;
        }

        public override void Start()
        {
            // The request is sent immediately, with the stored fields following the task Id in
            // constructor order; there is no init-complete check here as there is on the host
            // connection.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(new FR_C_Packet.SND_C2FR_ENTER_W2_WORLD(Id, m_vendorType, m_autoToken, m_email, m_userID));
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
