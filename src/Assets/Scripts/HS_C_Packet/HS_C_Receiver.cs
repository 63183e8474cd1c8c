/*
 * Routes each incoming packet, identified by an integer type code, to the matching method on one
 * HS_C_ReceiveHandle given at construction. Invoke first range-checks the code with IsExist, then
 * a switch sends each known code to a private method with the same name as the receiver call it
 * makes. Most of these methods build a PKT_ object from the PacketReader and pass it by ref to the
 * receiver. The keep-alive methods and most _END methods instead make a call with no arguments and
 * never read the payload. The only shared state is the receiver reference, and calls need no set
 * order.
 */
using UnityEngine;
using PelveVio;

namespace HS_C_Packet {
    /// <summary>
    /// Has default (internal) accessibility and holds only the receiver. One instance can therefore
    /// dispatch any number of packets, and every one of them goes to the same handler object.
    /// </summary>
    class HS_C_Receiver {
        /// <summary>
        /// Target of every forwarded call. It is assigned once in the constructor and never
        /// reassigned, so no dispatch can switch to a different handler partway through.
        /// </summary>
        private HS_C_ReceiveHandle m_receiver;
        /// <summary>
        /// Stores the receiver as given. It is first used when Invoke dispatches a code that has a
        /// case, so a problem with it only shows at that point.
        /// </summary>
        public HS_C_Receiver(HS_C_ReceiveHandle receiver) {
            m_receiver = receiver;
        }

        /// <summary>
        /// A coarse bound checked before the switch that accepts 1 through 7002 inclusive. For
        /// example, 7002 passes, while 7003, 0 and -5 return false. Passing here does not mean a
        /// handler exists: 3 and 1016 both pass but reach the default branch.
        /// </summary>
        private bool IsExist(int packetType) {
            // 0 itself is rejected on the low side. 7003, one above the largest case label 7002,
            // is the first value rejected on the high side.
            if (0 >= packetType || 7003 <= packetType)
                return false;
            return true;
        }

        /// <summary>
        /// Returns true only when a case matched and its handler returned normally. It returns
        /// false for codes outside the IsExist bound and for in-range codes with no case. Invoke
        /// never reads pr itself; each handler decides whether to decode a payload. Exceptions from
        /// a packet constructor or receiver method are not caught here and propagate out of Invoke.
        /// </summary>
        public bool Invoke(int packetType, PacketReader pr){
            // This early exit means out-of-range codes never reach the switch. Both paths return
            // false, so a caller cannot tell a range rejection from an unmatched code.
            if (false == IsExist(packetType))
                return false;
            // Each label is a fixed wire code and must match whatever produces packetType. Adding
            // a packet takes a case here, a private handler below and a matching receiver method.
            // Codes above 7002 also need the bound in IsExist raised.
            switch (packetType) {
            // Codes 2 and 4 reach handlers that forward with no arguments and leave the reader
            // untouched.
            case 2: RPC_HS2C_KEEP_ALIVE(pr); break;
            case 4: RPC_HS2C_USER_KEEP_ALIVE(pr); break;
            case 6: RPC_HS2C_CHECK_VERSION(pr); break;
            case 7: RPC_HS2C_CIPHER_KEY(pr); break;
            case 8: RPC_HS2C_SESSION_KICKED(pr); break;
            // The 500s hold only odd codes 501, 503 and 505. Even codes such as 502 pass IsExist
            // but fall to the default branch.
            case 501: RPC_HS2C_USER_LOGIN(pr); break;
            case 503: RPC_HS2C_USER_RE_LOGIN(pr); break;
            case 505: RPC_HS2C_INIT_NEW_VI(pr); break;
            case 1001: RPC_HS2C_GET_MY_ACCOUNT_INFO(pr); break;
            case 1002: RPC_HS2C_GET_MY_HERO_INFO(pr); break;
            case 1003: RPC_HS2C_GET_HERO_ENCHANT_INFOS(pr); break;
            case 1004: RPC_HS2C_GET_HERO_QUEST_INFO(pr); break;
            case 1005: RPC_HS2C_GET_MERCENARY_LIST(pr); break;
            case 1006: RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(pr); break;
            case 1007: RPC_HS2C_GET_MY_EQUIP_ITEMS(pr); break;
            case 1008: RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(pr); break;
            // The storage and travel-bag _END codes (1009, 1011, 1013) forward without reading a
            // payload. This class does not check that they arrive after their list codes (1008,
            // 1010, 1012).
            case 1009: RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS_END(pr); break;
            case 1010: RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(pr); break;
            case 1011: RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS_END(pr); break;
            case 1012: RPC_HS2C_GET_MY_TRAVELBAG_ITEMS(pr); break;
            case 1013: RPC_HS2C_GET_MY_TRAVELBAG_ITEMS_END(pr); break;
            case 1014: RPC_HS2C_NOTICE_MAIL_COUNT(pr); break;
            case 1015: RPC_HS2C_GET_MY_INFO(pr); break;
            case 1017: RPC_HS2C_GET_MY_ITEM_INFO(pr); break;
            case 1501: RPC_HS2C_GET_MY_MAIL_LIST(pr); break;
            case 1502: RPC_HS2C_GET_MY_MAIL_ITEM_LIST(pr); break;
            case 1503: RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(pr); break;
            // Unlike the other _END codes, 1504 goes to a handler that decodes a packet before
            // forwarding, so its receiver method takes a payload.
            case 1504: RPC_HS2C_GET_MY_MAIL_LIST_END(pr); break;
            case 1506: RPC_HS2C_RECEIVE_MAIL_ITEM(pr); break;
            case 1508: RPC_HS2C_READ_ALL_MAIL(pr); break;
            case 2002: RPC_HS2C_ENTER_COMMUNITY(pr); break;
            case 2003: RPC_HS2C_COMMUNITY_USER_COUNT(pr); break;
            case 2005: RPC_HS2C_CHAT_MSG(pr); break;
            case 2007: RPC_HS2C_CHAT_MSG_ITEM(pr); break;
            case 2501: RPC_HS2C_SELLING_ITEM_LIST(pr); break;
            case 2502: RPC_HS2C_ENTER_SHOP(pr); break;
            case 2504: RPC_HS2C_SELLING_PACKAGE_LIST(pr); break;
            case 2505: RPC_HS2C_SELLING_MERCENARY_LIST(pr); break;
            case 2506: RPC_HS2C_ENTER_PACKAGE_SHOP(pr); break;
            case 2508: RPC_HS2C_BEGIN_AD(pr); break;
            case 2510: RPC_HS2C_END_AD(pr); break;
            case 2512: RPC_HS2C_GAMBLE_ITEM(pr); break;
            case 2514: RPC_HS2C_BUY_SHOP_ITEM(pr); break;
            case 2516: RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(pr); break;
            case 2518: RPC_HS2C_BUY_SHOP_SLOT(pr); break;
            case 2519: RPC_HS2C_CREATE_BILL(pr); break;
            case 2522: RPC_HS2C_CHECK_BILL(pr); break;
            case 3001: RPC_HS2C_ENTER_WORLD(pr); break;
            case 3003: RPC_HS2C_WARP_ENTER_WORLD(pr); break;
            case 3005: RPC_HS2C_ENTER_TOWER(pr); break;
            case 3007: RPC_HS2C_LEAVE_TOWER(pr); break;
            case 3009: RPC_HS2C_REWARD_CHALLENGE_TOWER(pr); break;
            case 3010: RPC_HS2C_DROP_ITEM_COUNT(pr); break;
            case 3012: RPC_HS2C_END_FLOOR(pr); break;
            case 3013: RPC_HS2C_UPDATE_TOP_FLOOR(pr); break;
            case 3015: RPC_HS2C_RETURN_LOBBY(pr); break;
            case 3016: RPC_HS2C_CURRENT_MONEY(pr); break;
            case 3018: RPC_HS2C_LEVEL_UP(pr); break;
            case 3020: RPC_HS2C_RESURRECTION(pr); break;
            case 3022: RPC_HS2C_ENCHANT_SLOT(pr); break;
            case 3024: RPC_HS2C_REFINE_ITEM(pr); break;
            case 3501: RPC_HS2C_IDENTIFY_ITEM(pr); break;
            case 3503: RPC_HS2C_OPEN_RANDOM_BOX(pr); break;
            case 3505: RPC_HS2C_USE_ITEM(pr); break;
            case 3507: RPC_HS2C_SELL_ITEM(pr); break;
            case 3509: RPC_HS2C_DECOMPOSITION_ITEM(pr); break;
            case 3511: RPC_HS2C_EQUIP_ITEM(pr); break;
            case 3513: RPC_HS2C_UNEQUIP_ITEM(pr); break;
            case 3515: RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(pr); break;
            case 4000: RPC_HS2C_GET_ACHIEVEMENT_INFOS(pr); break;
            // Code 4001 ends the achievement list with a no-argument call, matching the
            // storage-style _END handling rather than the mail one.
            case 4001: RPC_HS2C_GET_ACHIEVEMENT_INFOS_END(pr); break;
            case 4002: RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(pr); break;
            case 4004: RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(pr); break;
            case 4501: RPC_HS2C_RANKING_LIST_WORLD(pr); break;
            case 4502: RPC_HS2C_RANKING_LIST_TOWER(pr); break;
            case 4503: RPC_HS2C_GET_RANKING(pr); break;
            case 5001: RPC_HS2C_GET_EVENT_LIST(pr); break;
            case 5002: RPC_HS2C_GET_EVENT_ITEMS(pr); break;
            case 5003: RPC_HS2C_GET_EVENT_RECOMPENSE(pr); break;
            // Code 5004 likewise forwards no payload, even though the other event codes 5001 to
            // 5003 each decode a packet.
            case 5004: RPC_HS2C_GET_EVENT_END(pr); break;
            case 5006: RPC_HS2C_GET_REWARD_EVENT_ITEM(pr); break;
            case 5008: RPC_HS2C_USE_CUPON(pr); break;
            case 5501: RPC_HS2C_PACKAGE_STATUS_INFO(pr); break;
            case 5502: RPC_HS2C_GET_PACKAGE_STATUS_INFO(pr); break;
            case 5503: RPC_HS2C_ACTIVE_PACKAGE(pr); break;
            case 5505: RPC_HS2C_REWARD_PACKAGE(pr); break;
            case 6501: RPC_HS2C_EQUIP_MERCENARY(pr); break;
            case 7001: RPC_HS2C_REWARD_QUEST(pr); break;
            case 7002: RPC_HS2C_PROGRESS_QUEST(pr); break;
            // Reached for in-range codes that have no case, such as 1016, 2001 or 6000. IsExist
            // accepted these, so this branch is what reports them as unhandled.
            default:
                return false;
            }
            // Reached only after the matched handler has returned without throwing.
            return true;
        }
        /// <summary>
        /// Every handler shares this signature so the switch can call them the same way. Here the
        /// reader is unused, so any bytes in it are left unread.
        /// </summary>
        private void RPC_HS2C_KEEP_ALIVE(PacketReader pr){
            m_receiver.RPC_HS2C_KEEP_ALIVE();
        }
        /// <summary>
        /// Same no-payload forwarding as code 2, reached by code 4.
        /// </summary>
        private void RPC_HS2C_USER_KEEP_ALIVE(PacketReader pr){
            m_receiver.RPC_HS2C_USER_KEEP_ALIVE();
        }
        private void RPC_HS2C_CHECK_VERSION(PacketReader pr){
			// The packet constructor takes the reader by ref, which binds to this method's own
			// parameter, not to the variable the caller passed to Invoke. If the constructor
			// reassigns pr, that stays local to this call. The caller only sees changes made to
			// shared state if PacketReader is a reference type.
			PKT_HS2C_CHECK_VERSION pkt = new PKT_HS2C_CHECK_VERSION(ref pr);
            // The decoded packet is passed by ref, so the receiver method works on this local
            // variable and may change it in place. Nothing here reads pkt afterwards, so such
            // changes go nowhere else.
            m_receiver.RPC_HS2C_CHECK_VERSION(ref pkt);
        }
        private void RPC_HS2C_CIPHER_KEY(PacketReader pr){
			PKT_HS2C_CIPHER_KEY pkt = new PKT_HS2C_CIPHER_KEY(ref pr);
            m_receiver.RPC_HS2C_CIPHER_KEY(ref pkt);
        }
        private void RPC_HS2C_SESSION_KICKED(PacketReader pr){
			PKT_HS2C_SESSION_KICKED pkt = new PKT_HS2C_SESSION_KICKED(ref pr);
            m_receiver.RPC_HS2C_SESSION_KICKED(ref pkt);
        }
        /// <summary>
        /// Decodes fully before forwarding. If the constructor throws, the receiver's login method
        /// is never called and Invoke does not return true.
        /// </summary>
        private void RPC_HS2C_USER_LOGIN(PacketReader pr){
			PKT_HS2C_USER_LOGIN pkt = new PKT_HS2C_USER_LOGIN(ref pr);
            m_receiver.RPC_HS2C_USER_LOGIN(ref pkt);
        }
        private void RPC_HS2C_USER_RE_LOGIN(PacketReader pr){
			PKT_HS2C_USER_RE_LOGIN pkt = new PKT_HS2C_USER_RE_LOGIN(ref pr);
            m_receiver.RPC_HS2C_USER_RE_LOGIN(ref pkt);
        }
        private void RPC_HS2C_INIT_NEW_VI(PacketReader pr){
			PKT_HS2C_INIT_NEW_VI pkt = new PKT_HS2C_INIT_NEW_VI(ref pr);
            m_receiver.RPC_HS2C_INIT_NEW_VI(ref pkt);
        }
        private void RPC_HS2C_GET_MY_ACCOUNT_INFO(PacketReader pr){
			PKT_HS2C_GET_MY_ACCOUNT_INFO pkt = new PKT_HS2C_GET_MY_ACCOUNT_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_MY_ACCOUNT_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_MY_HERO_INFO(PacketReader pr){
			PKT_HS2C_GET_MY_HERO_INFO pkt = new PKT_HS2C_GET_MY_HERO_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_MY_HERO_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_HERO_ENCHANT_INFOS(PacketReader pr){
			PKT_HS2C_GET_HERO_ENCHANT_INFOS pkt = new PKT_HS2C_GET_HERO_ENCHANT_INFOS(ref pr);
            m_receiver.RPC_HS2C_GET_HERO_ENCHANT_INFOS(ref pkt);
        }
        private void RPC_HS2C_GET_HERO_QUEST_INFO(PacketReader pr){
			PKT_HS2C_GET_HERO_QUEST_INFO pkt = new PKT_HS2C_GET_HERO_QUEST_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_HERO_QUEST_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_MERCENARY_LIST(PacketReader pr){
			PKT_HS2C_GET_MERCENARY_LIST pkt = new PKT_HS2C_GET_MERCENARY_LIST(ref pr);
            m_receiver.RPC_HS2C_GET_MERCENARY_LIST(ref pkt);
        }
        private void RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(PacketReader pr){
			PKT_HS2C_GET_MY_ACHIEVEMENT_INFO pkt = new PKT_HS2C_GET_MY_ACHIEVEMENT_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_MY_EQUIP_ITEMS(PacketReader pr){
			PKT_HS2C_GET_MY_EQUIP_ITEMS pkt = new PKT_HS2C_GET_MY_EQUIP_ITEMS(ref pr);
            m_receiver.RPC_HS2C_GET_MY_EQUIP_ITEMS(ref pkt);
        }
        private void RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(PacketReader pr){
			PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt = new PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pr);
            m_receiver.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);
        }
        /// <summary>
        /// End marker for the non-stack storage list. The receiver gets a call with no arguments,
        /// and whatever pr holds is ignored.
        /// </summary>
        private void RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS_END(PacketReader pr){
            m_receiver.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS_END();
        }
        private void RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(PacketReader pr){
			PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt = new PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pr);
            m_receiver.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);
        }
        /// <summary>
        /// The stack-storage end marker follows the same no-argument pattern. Any payload sent with
        /// code 1011 would be ignored.
        /// </summary>
        private void RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS_END(PacketReader pr){
            m_receiver.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS_END();
        }
        private void RPC_HS2C_GET_MY_TRAVELBAG_ITEMS(PacketReader pr){
			PKT_HS2C_GET_MY_TRAVELBAG_ITEMS pkt = new PKT_HS2C_GET_MY_TRAVELBAG_ITEMS(ref pr);
            m_receiver.RPC_HS2C_GET_MY_TRAVELBAG_ITEMS(ref pkt);
        }
        /// <summary>
        /// The travel-bag end marker is handled the same way. The receiver has no packet data to
        /// check, only the fact that the code arrived.
        /// </summary>
        private void RPC_HS2C_GET_MY_TRAVELBAG_ITEMS_END(PacketReader pr){
            m_receiver.RPC_HS2C_GET_MY_TRAVELBAG_ITEMS_END();
        }
        private void RPC_HS2C_NOTICE_MAIL_COUNT(PacketReader pr){
			PKT_HS2C_NOTICE_MAIL_COUNT pkt = new PKT_HS2C_NOTICE_MAIL_COUNT(ref pr);
            m_receiver.RPC_HS2C_NOTICE_MAIL_COUNT(ref pkt);
        }
        private void RPC_HS2C_GET_MY_INFO(PacketReader pr){
			PKT_HS2C_GET_MY_INFO pkt = new PKT_HS2C_GET_MY_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_MY_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_MY_ITEM_INFO(PacketReader pr){
			PKT_HS2C_GET_MY_ITEM_INFO pkt = new PKT_HS2C_GET_MY_ITEM_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_MY_ITEM_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_MY_MAIL_LIST(PacketReader pr){
			PKT_HS2C_GET_MY_MAIL_LIST pkt = new PKT_HS2C_GET_MY_MAIL_LIST(ref pr);
            m_receiver.RPC_HS2C_GET_MY_MAIL_LIST(ref pkt);
        }
        private void RPC_HS2C_GET_MY_MAIL_ITEM_LIST(PacketReader pr){
			PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt = new PKT_HS2C_GET_MY_MAIL_ITEM_LIST(ref pr);
            m_receiver.RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref pkt);
        }
        private void RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(PacketReader pr){
			PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt = new PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pr);
            m_receiver.RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pkt);
        }
        /// <summary>
        /// Builds a PKT_HS2C_GET_MY_MAIL_LIST_END from the reader, so the receiver method for code
        /// 1504 takes a packet, not an empty call. Changing it to the no-argument form would also
        /// mean changing the receiver's signature.
        /// </summary>
        private void RPC_HS2C_GET_MY_MAIL_LIST_END(PacketReader pr){
			PKT_HS2C_GET_MY_MAIL_LIST_END pkt = new PKT_HS2C_GET_MY_MAIL_LIST_END(ref pr);
            m_receiver.RPC_HS2C_GET_MY_MAIL_LIST_END(ref pkt);
        }
        private void RPC_HS2C_RECEIVE_MAIL_ITEM(PacketReader pr){
			PKT_HS2C_RECEIVE_MAIL_ITEM pkt = new PKT_HS2C_RECEIVE_MAIL_ITEM(ref pr);
            m_receiver.RPC_HS2C_RECEIVE_MAIL_ITEM(ref pkt);
        }
        private void RPC_HS2C_READ_ALL_MAIL(PacketReader pr){
			PKT_HS2C_READ_ALL_MAIL pkt = new PKT_HS2C_READ_ALL_MAIL(ref pr);
            m_receiver.RPC_HS2C_READ_ALL_MAIL(ref pkt);
        }
        private void RPC_HS2C_ENTER_COMMUNITY(PacketReader pr){
			PKT_HS2C_ENTER_COMMUNITY pkt = new PKT_HS2C_ENTER_COMMUNITY(ref pr);
            m_receiver.RPC_HS2C_ENTER_COMMUNITY(ref pkt);
        }
        private void RPC_HS2C_COMMUNITY_USER_COUNT(PacketReader pr){
			PKT_HS2C_COMMUNITY_USER_COUNT pkt = new PKT_HS2C_COMMUNITY_USER_COUNT(ref pr);
            m_receiver.RPC_HS2C_COMMUNITY_USER_COUNT(ref pkt);
        }
        private void RPC_HS2C_CHAT_MSG(PacketReader pr){
			PKT_HS2C_CHAT_MSG pkt = new PKT_HS2C_CHAT_MSG(ref pr);
            m_receiver.RPC_HS2C_CHAT_MSG(ref pkt);
        }
        private void RPC_HS2C_CHAT_MSG_ITEM(PacketReader pr){
			PKT_HS2C_CHAT_MSG_ITEM pkt = new PKT_HS2C_CHAT_MSG_ITEM(ref pr);
            m_receiver.RPC_HS2C_CHAT_MSG_ITEM(ref pkt);
        }
        /// <summary>
        /// Shop list codes 2501, 2504 and 2505 each decode their own packet type. Two packets from
        /// the same shop flow get two separate receiver calls and are not merged here.
        /// </summary>
        private void RPC_HS2C_SELLING_ITEM_LIST(PacketReader pr){
			PKT_HS2C_SELLING_ITEM_LIST pkt = new PKT_HS2C_SELLING_ITEM_LIST(ref pr);
            m_receiver.RPC_HS2C_SELLING_ITEM_LIST(ref pkt);
        }
        private void RPC_HS2C_ENTER_SHOP(PacketReader pr){
			PKT_HS2C_ENTER_SHOP pkt = new PKT_HS2C_ENTER_SHOP(ref pr);
            m_receiver.RPC_HS2C_ENTER_SHOP(ref pkt);
        }
        private void RPC_HS2C_SELLING_PACKAGE_LIST(PacketReader pr){
			PKT_HS2C_SELLING_PACKAGE_LIST pkt = new PKT_HS2C_SELLING_PACKAGE_LIST(ref pr);
            m_receiver.RPC_HS2C_SELLING_PACKAGE_LIST(ref pkt);
        }
        private void RPC_HS2C_SELLING_MERCENARY_LIST(PacketReader pr){
			PKT_HS2C_SELLING_MERCENARY_LIST pkt = new PKT_HS2C_SELLING_MERCENARY_LIST(ref pr);
            m_receiver.RPC_HS2C_SELLING_MERCENARY_LIST(ref pkt);
        }
        private void RPC_HS2C_ENTER_PACKAGE_SHOP(PacketReader pr){
			PKT_HS2C_ENTER_PACKAGE_SHOP pkt = new PKT_HS2C_ENTER_PACKAGE_SHOP(ref pr);
            m_receiver.RPC_HS2C_ENTER_PACKAGE_SHOP(ref pkt);
        }
        private void RPC_HS2C_BEGIN_AD(PacketReader pr){
			PKT_HS2C_BEGIN_AD pkt = new PKT_HS2C_BEGIN_AD(ref pr);
            m_receiver.RPC_HS2C_BEGIN_AD(ref pkt);
        }
        private void RPC_HS2C_END_AD(PacketReader pr){
			PKT_HS2C_END_AD pkt = new PKT_HS2C_END_AD(ref pr);
            m_receiver.RPC_HS2C_END_AD(ref pkt);
        }
        private void RPC_HS2C_GAMBLE_ITEM(PacketReader pr){
			PKT_HS2C_GAMBLE_ITEM pkt = new PKT_HS2C_GAMBLE_ITEM(ref pr);
            m_receiver.RPC_HS2C_GAMBLE_ITEM(ref pkt);
        }
        private void RPC_HS2C_BUY_SHOP_ITEM(PacketReader pr){
			PKT_HS2C_BUY_SHOP_ITEM pkt = new PKT_HS2C_BUY_SHOP_ITEM(ref pr);
            m_receiver.RPC_HS2C_BUY_SHOP_ITEM(ref pkt);
        }
        private void RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(PacketReader pr){
			PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt = new PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pr);
            m_receiver.RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(ref pkt);
        }
        private void RPC_HS2C_BUY_SHOP_SLOT(PacketReader pr){
			PKT_HS2C_BUY_SHOP_SLOT pkt = new PKT_HS2C_BUY_SHOP_SLOT(ref pr);
            m_receiver.RPC_HS2C_BUY_SHOP_SLOT(ref pkt);
        }
        /// <summary>
        /// Codes 2519 and 2522 are both decoded and forwarded straight away. Any link between a
        /// created bill and its later check is up to the receiver, since this class keeps no record
        /// between calls.
        /// </summary>
        private void RPC_HS2C_CREATE_BILL(PacketReader pr){
			PKT_HS2C_CREATE_BILL pkt = new PKT_HS2C_CREATE_BILL(ref pr);
            m_receiver.RPC_HS2C_CREATE_BILL(ref pkt);
        }
        private void RPC_HS2C_CHECK_BILL(PacketReader pr){
			PKT_HS2C_CHECK_BILL pkt = new PKT_HS2C_CHECK_BILL(ref pr);
            m_receiver.RPC_HS2C_CHECK_BILL(ref pkt);
        }
        /// <summary>
        /// Like every payload handler, a failure in the constructor stops the receiver's
        /// world-entry method from being called for this packet.
        /// </summary>
        private void RPC_HS2C_ENTER_WORLD(PacketReader pr){
			PKT_HS2C_ENTER_WORLD pkt = new PKT_HS2C_ENTER_WORLD(ref pr);
            m_receiver.RPC_HS2C_ENTER_WORLD(ref pkt);
        }
        private void RPC_HS2C_WARP_ENTER_WORLD(PacketReader pr){
			PKT_HS2C_WARP_ENTER_WORLD pkt = new PKT_HS2C_WARP_ENTER_WORLD(ref pr);
            m_receiver.RPC_HS2C_WARP_ENTER_WORLD(ref pkt);
        }
        private void RPC_HS2C_ENTER_TOWER(PacketReader pr){
			PKT_HS2C_ENTER_TOWER pkt = new PKT_HS2C_ENTER_TOWER(ref pr);
            m_receiver.RPC_HS2C_ENTER_TOWER(ref pkt);
        }
        private void RPC_HS2C_LEAVE_TOWER(PacketReader pr){
			PKT_HS2C_LEAVE_TOWER pkt = new PKT_HS2C_LEAVE_TOWER(ref pr);
            m_receiver.RPC_HS2C_LEAVE_TOWER(ref pkt);
        }
        private void RPC_HS2C_REWARD_CHALLENGE_TOWER(PacketReader pr){
			PKT_HS2C_REWARD_CHALLENGE_TOWER pkt = new PKT_HS2C_REWARD_CHALLENGE_TOWER(ref pr);
            m_receiver.RPC_HS2C_REWARD_CHALLENGE_TOWER(ref pkt);
        }
        private void RPC_HS2C_DROP_ITEM_COUNT(PacketReader pr){
			PKT_HS2C_DROP_ITEM_COUNT pkt = new PKT_HS2C_DROP_ITEM_COUNT(ref pr);
            m_receiver.RPC_HS2C_DROP_ITEM_COUNT(ref pkt);
        }
        private void RPC_HS2C_END_FLOOR(PacketReader pr){
			PKT_HS2C_END_FLOOR pkt = new PKT_HS2C_END_FLOOR(ref pr);
            m_receiver.RPC_HS2C_END_FLOOR(ref pkt);
        }
        private void RPC_HS2C_UPDATE_TOP_FLOOR(PacketReader pr){
			PKT_HS2C_UPDATE_TOP_FLOOR pkt = new PKT_HS2C_UPDATE_TOP_FLOOR(ref pr);
            m_receiver.RPC_HS2C_UPDATE_TOP_FLOOR(ref pkt);
        }
        private void RPC_HS2C_RETURN_LOBBY(PacketReader pr){
			PKT_HS2C_RETURN_LOBBY pkt = new PKT_HS2C_RETURN_LOBBY(ref pr);
            m_receiver.RPC_HS2C_RETURN_LOBBY(ref pkt);
        }
        /// <summary>
        /// Each packet gets a fresh local pkt, so nothing from an earlier money update carries into
        /// this one.
        /// </summary>
        private void RPC_HS2C_CURRENT_MONEY(PacketReader pr){
			PKT_HS2C_CURRENT_MONEY pkt = new PKT_HS2C_CURRENT_MONEY(ref pr);
            m_receiver.RPC_HS2C_CURRENT_MONEY(ref pkt);
        }
        private void RPC_HS2C_LEVEL_UP(PacketReader pr){
			PKT_HS2C_LEVEL_UP pkt = new PKT_HS2C_LEVEL_UP(ref pr);
            m_receiver.RPC_HS2C_LEVEL_UP(ref pkt);
        }
        private void RPC_HS2C_RESURRECTION(PacketReader pr){
			PKT_HS2C_RESURRECTION pkt = new PKT_HS2C_RESURRECTION(ref pr);
            m_receiver.RPC_HS2C_RESURRECTION(ref pkt);
        }
        private void RPC_HS2C_ENCHANT_SLOT(PacketReader pr){
			PKT_HS2C_ENCHANT_SLOT pkt = new PKT_HS2C_ENCHANT_SLOT(ref pr);
            m_receiver.RPC_HS2C_ENCHANT_SLOT(ref pkt);
        }
        private void RPC_HS2C_REFINE_ITEM(PacketReader pr){
			PKT_HS2C_REFINE_ITEM pkt = new PKT_HS2C_REFINE_ITEM(ref pr);
            m_receiver.RPC_HS2C_REFINE_ITEM(ref pkt);
        }
        private void RPC_HS2C_IDENTIFY_ITEM(PacketReader pr){
			PKT_HS2C_IDENTIFY_ITEM pkt = new PKT_HS2C_IDENTIFY_ITEM(ref pr);
            m_receiver.RPC_HS2C_IDENTIFY_ITEM(ref pkt);
        }
        private void RPC_HS2C_OPEN_RANDOM_BOX(PacketReader pr){
			PKT_HS2C_OPEN_RANDOM_BOX pkt = new PKT_HS2C_OPEN_RANDOM_BOX(ref pr);
            m_receiver.RPC_HS2C_OPEN_RANDOM_BOX(ref pkt);
        }
        private void RPC_HS2C_USE_ITEM(PacketReader pr){
			PKT_HS2C_USE_ITEM pkt = new PKT_HS2C_USE_ITEM(ref pr);
            m_receiver.RPC_HS2C_USE_ITEM(ref pkt);
        }
        private void RPC_HS2C_SELL_ITEM(PacketReader pr){
			PKT_HS2C_SELL_ITEM pkt = new PKT_HS2C_SELL_ITEM(ref pr);
            m_receiver.RPC_HS2C_SELL_ITEM(ref pkt);
        }
        private void RPC_HS2C_DECOMPOSITION_ITEM(PacketReader pr){
			PKT_HS2C_DECOMPOSITION_ITEM pkt = new PKT_HS2C_DECOMPOSITION_ITEM(ref pr);
            m_receiver.RPC_HS2C_DECOMPOSITION_ITEM(ref pkt);
        }
        private void RPC_HS2C_EQUIP_ITEM(PacketReader pr){
			PKT_HS2C_EQUIP_ITEM pkt = new PKT_HS2C_EQUIP_ITEM(ref pr);
            m_receiver.RPC_HS2C_EQUIP_ITEM(ref pkt);
        }
        private void RPC_HS2C_UNEQUIP_ITEM(PacketReader pr){
			PKT_HS2C_UNEQUIP_ITEM pkt = new PKT_HS2C_UNEQUIP_ITEM(ref pr);
            m_receiver.RPC_HS2C_UNEQUIP_ITEM(ref pkt);
        }
        private void RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(PacketReader pr){
			PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt = new PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pr);
            m_receiver.RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref pkt);
        }
        private void RPC_HS2C_GET_ACHIEVEMENT_INFOS(PacketReader pr){
			PKT_HS2C_GET_ACHIEVEMENT_INFOS pkt = new PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref pr);
            m_receiver.RPC_HS2C_GET_ACHIEVEMENT_INFOS(ref pkt);
        }
        /// <summary>
        /// Unlike handler 387 just above, this one ignores pr, so the list end is signalled only by
        /// the code.
        /// </summary>
        private void RPC_HS2C_GET_ACHIEVEMENT_INFOS_END(PacketReader pr){
            m_receiver.RPC_HS2C_GET_ACHIEVEMENT_INFOS_END();
        }
        private void RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(PacketReader pr){
			PKT_HS2C_UPDATE_ACHIEVEMENT_DATA pkt = new PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref pr);
            m_receiver.RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(ref pkt);
        }
        private void RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(PacketReader pr){
			PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt = new PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pr);
            m_receiver.RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref pkt);
        }
        private void RPC_HS2C_RANKING_LIST_WORLD(PacketReader pr){
			PKT_HS2C_RANKING_LIST_WORLD pkt = new PKT_HS2C_RANKING_LIST_WORLD(ref pr);
            m_receiver.RPC_HS2C_RANKING_LIST_WORLD(ref pkt);
        }
        private void RPC_HS2C_RANKING_LIST_TOWER(PacketReader pr){
			PKT_HS2C_RANKING_LIST_TOWER pkt = new PKT_HS2C_RANKING_LIST_TOWER(ref pr);
            m_receiver.RPC_HS2C_RANKING_LIST_TOWER(ref pkt);
        }
        private void RPC_HS2C_GET_RANKING(PacketReader pr){
			PKT_HS2C_GET_RANKING pkt = new PKT_HS2C_GET_RANKING(ref pr);
            m_receiver.RPC_HS2C_GET_RANKING(ref pkt);
        }
        private void RPC_HS2C_GET_EVENT_LIST(PacketReader pr){
			PKT_HS2C_GET_EVENT_LIST pkt = new PKT_HS2C_GET_EVENT_LIST(ref pr);
            m_receiver.RPC_HS2C_GET_EVENT_LIST(ref pkt);
        }
        private void RPC_HS2C_GET_EVENT_ITEMS(PacketReader pr){
			PKT_HS2C_GET_EVENT_ITEMS pkt = new PKT_HS2C_GET_EVENT_ITEMS(ref pr);
            m_receiver.RPC_HS2C_GET_EVENT_ITEMS(ref pkt);
        }
        private void RPC_HS2C_GET_EVENT_RECOMPENSE(PacketReader pr){
			PKT_HS2C_GET_EVENT_RECOMPENSE pkt = new PKT_HS2C_GET_EVENT_RECOMPENSE(ref pr);
            m_receiver.RPC_HS2C_GET_EVENT_RECOMPENSE(ref pkt);
        }
        /// <summary>
        /// Event list end needs no decode. Its receiver call has no parameters, unlike those for
        /// 5001 to 5003.
        /// </summary>
        private void RPC_HS2C_GET_EVENT_END(PacketReader pr){
            m_receiver.RPC_HS2C_GET_EVENT_END();
        }
        private void RPC_HS2C_GET_REWARD_EVENT_ITEM(PacketReader pr){
			PKT_HS2C_GET_REWARD_EVENT_ITEM pkt = new PKT_HS2C_GET_REWARD_EVENT_ITEM(ref pr);
            m_receiver.RPC_HS2C_GET_REWARD_EVENT_ITEM(ref pkt);
        }
        /// <summary>
        /// Code 5008 maps to the receiver's RPC_HS2C_USE_CUPON. Renaming this or the packet type
        /// must stay in step with the receiver method of the same name.
        /// </summary>
        private void RPC_HS2C_USE_CUPON(PacketReader pr){
			PKT_HS2C_USE_CUPON pkt = new PKT_HS2C_USE_CUPON(ref pr);
            m_receiver.RPC_HS2C_USE_CUPON(ref pkt);
        }
        private void RPC_HS2C_PACKAGE_STATUS_INFO(PacketReader pr){
			PKT_HS2C_PACKAGE_STATUS_INFO pkt = new PKT_HS2C_PACKAGE_STATUS_INFO(ref pr);
            m_receiver.RPC_HS2C_PACKAGE_STATUS_INFO(ref pkt);
        }
        private void RPC_HS2C_GET_PACKAGE_STATUS_INFO(PacketReader pr){
			PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt = new PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref pr);
            m_receiver.RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
        }
        private void RPC_HS2C_ACTIVE_PACKAGE(PacketReader pr){
			PKT_HS2C_ACTIVE_PACKAGE pkt = new PKT_HS2C_ACTIVE_PACKAGE(ref pr);
            m_receiver.RPC_HS2C_ACTIVE_PACKAGE(ref pkt);
        }
        private void RPC_HS2C_REWARD_PACKAGE(PacketReader pr){
			PKT_HS2C_REWARD_PACKAGE pkt = new PKT_HS2C_REWARD_PACKAGE(ref pr);
            m_receiver.RPC_HS2C_REWARD_PACKAGE(ref pkt);
        }
        /// <summary>
        /// The only case in the 6500 range. Codes 6001 through 6500 and 6502 through 7000 pass
        /// IsExist but reach the default branch.
        /// </summary>
        private void RPC_HS2C_EQUIP_MERCENARY(PacketReader pr){
			PKT_HS2C_EQUIP_MERCENARY pkt = new PKT_HS2C_EQUIP_MERCENARY(ref pr);
            m_receiver.RPC_HS2C_EQUIP_MERCENARY(ref pkt);
        }
        /// <summary>
        /// Code 7001 decodes a quest reward packet and forwards it. It is the second-highest code
        /// the switch handles.
        /// </summary>
        private void RPC_HS2C_REWARD_QUEST(PacketReader pr){
			PKT_HS2C_REWARD_QUEST pkt = new PKT_HS2C_REWARD_QUEST(ref pr);
            m_receiver.RPC_HS2C_REWARD_QUEST(ref pkt);
        }
        /// <summary>
        /// The last handler. Its code 7002 is the highest value IsExist lets through, so a quest
        /// code added above it would be rejected before the switch unless the bound is raised too.
        /// </summary>
        private void RPC_HS2C_PROGRESS_QUEST(PacketReader pr){
			PKT_HS2C_PROGRESS_QUEST pkt = new PKT_HS2C_PROGRESS_QUEST(ref pr);
            m_receiver.RPC_HS2C_PROGRESS_QUEST(ref pkt);
        }
    }
}
