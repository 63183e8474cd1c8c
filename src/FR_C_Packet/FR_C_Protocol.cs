namespace FR_C_Packet
{
    // Front server protocol ids (client <-> front server). FR2C_ENTER_W2_WORLD = 503 is fixed by
    // EnterW2WorldTask; the others follow the declaration order of FR_C_Packet.cs.
    public enum FR_C_PACKET
    {
        C2FR_CHECK_VERSION = 1,
        FR2C_CHECK_VERSION = 2,
        FR2C_CIPHER_KEY = 3,
        FR2C_SESSION_KICKED = 4,

        C2FR_ENTER_W2_WORLD = 500,
        C2FR_DEV_ENTER_W2_WORLD = 501,
        FR2C_W2_SERVER_INFO = 502,
        FR2C_ENTER_W2_WORLD = 503,
        FR2C_SERVER_STATUS = 504,

        /// <summary>
        /// One past the highest id, FR2C_SERVER_STATUS = 504. Ids 5 to 499 are unused.
        /// </summary>
        FR_C_PACKET_COUNT = 505,
    }

    // Vendor type sent in C2FR_ENTER_W2_WORLD.
    public enum WORLD_TYPE : byte
    {
        Game = 0,
    }
}
