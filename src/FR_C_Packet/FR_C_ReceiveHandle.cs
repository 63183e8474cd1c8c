namespace FR_C_Packet
{
    // What FR_C_Receiver hands each front server packet to (implemented by W2FrontServerNet).
    public interface FR_C_ReceiveHandle
    {
        /// <summary>
        /// There is one method per FR2C_ id in FR_C_PACKET. C2FR_ ids have none here.
        /// </summary>
        void RPC_FR2C_CHECK_VERSION(ref PKT_FR2C_CHECK_VERSION pkt);
        void RPC_FR2C_CIPHER_KEY(ref PKT_FR2C_CIPHER_KEY pkt);
        void RPC_FR2C_SESSION_KICKED(ref PKT_FR2C_SESSION_KICKED pkt);
        void RPC_FR2C_W2_SERVER_INFO(ref PKT_FR2C_W2_SERVER_INFO pkt);
        void RPC_FR2C_ENTER_W2_WORLD(ref PKT_FR2C_ENTER_W2_WORLD pkt);
        void RPC_FR2C_SERVER_STATUS(ref PKT_FR2C_SERVER_STATUS pkt);
    }
}
