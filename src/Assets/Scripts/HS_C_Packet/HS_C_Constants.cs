// Host server protocol ids (client <-> host server) that the SND_C2HS_* RPC bodies and the Task.Execute switches
// name. The C2HS ids used only by ProjectW2/HS_C_Packet/SND_*.cs are not written anywhere; they follow the
// declaration-order numbering of the host server's protocol table.
public static class HS_C_Constants
{
    public enum eProtocol : ushort
    {
        PRT_HS2C_CHECK_VERSION = 6,
        PRT_HS2C_CIPHER_KEY = 7,

        PRT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS = 1008,
        PRT_HS2C_GET_MY_STORAGE_STACK_ITEMS = 1010,
        PRT_HS2C_GET_MY_TRAVELBAG_ITEMS = 1012,

        PRT_HS2C_GET_MY_MAIL_LIST = 1501,
        PRT_HS2C_GET_MY_MAIL_ITEM_LIST = 1502,
        PRT_HS2C_GET_MY_MAIL_MERCENARY_LIST = 1503,

        PRT_HS2C_ENTER_COMMUNITY = 2002,

        PRT_HS2C_END_AD = 2510,
        PRT_HS2C_BUY_SHOP_ITEM = 2514,
        PRT_HS2C_BUY_SHOP_PACKAGE_ITEM = 2516,
        PRT_HS2C_BUY_SHOP_SLOT = 2518,
        PRT_HS2C_CHECK_BILL = 2522,

        PRT_HS2C_ENTER_TOWER = 3005,
        PRT_HS2C_DROP_ITEM_COUNT = 3010,
        PRT_HS2C_END_FLOOR = 3012,
        PRT_HS2C_CURRENT_MONEY = 3016,
        PRT_HS2C_ENCHANT_SLOT = 3022,

        PRT_C2HS_GET_RANKING = 4500,

        PRT_C2HS_GET_EVENT_LIST = 5000,
        PRT_C2HS_GET_REWARD_EVENT_ITEM = 5005,
        PRT_C2HS_USE_CUPON = 5007,

        PRT_C2HS_GET_PACKAGE_STATUS_INFO = 5500,
        PRT_HS2C_GET_PACKAGE_STATUS_INFO = 5502,
        PRT_C2HS_REWARD_PACKAGE = 5504,

        PRT_C2HS_EQUIP_MERCENARY = 6500,

        PRT_C2HS_REWARD_QUEST = 7000,
    }
}
