// Stand-in for the game's front/host server: the host server's answers to every request the client sends (network.md §3).
using System;
using System.Collections.Generic;
using System.Globalization;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private const ulong EventId = 1;

        // Host server: every request is answered under the account lock, one log line each.
        private void OnHostPacket(Connection c, ushort protocol, PacketReader reader)
        {
            string line;
            try
            {
                lock (Account)
                    line = Answer(c, protocol, reader);
            }
            catch (Exception e)
            {
                line = "protocol " + protocol + " failed: " + e.Message;
            }
            Log("host", line);
        }

        private string Answer(Connection c, ushort protocol, PacketReader r)
        {
            Account a = Account;
            switch (protocol)
            {
                case 1:
                    return "KEEP_ALIVE";
                case 3:
                    c.Send(4, (ref PacketWriter ar) => { });
                    return "USER_KEEP_ALIVE -> USER_KEEP_ALIVE";
                case 5:
                {
                    PKT_C2HS_CHECK_VERSION q = new PKT_C2HS_CHECK_VERSION(ref r);
                    PKT_HS2C_CHECK_VERSION p = new PKT_HS2C_CHECK_VERSION();
                    p.m_result = (byte)PKT_HS2C_CHECK_VERSION.Result.SUCCESS;
                    c.Send(6, p);
                    c.SendCipherKey(7);
                    return "CHECK_VERSION " + q.m_clientVersion + " -> SUCCESS, CIPHER_KEY";
                }
                case 500: return UserLogin(c, new PKT_C2HS_USER_LOGIN(ref r));
                case 502:
                {
                    PKT_C2HS_USER_RE_LOGIN q = new PKT_C2HS_USER_RE_LOGIN(ref r);
                    PKT_HS2C_USER_RE_LOGIN p = new PKT_HS2C_USER_RE_LOGIN();
                    p.m_result = (byte)(q.m_gameToken == a.GameToken ? PKT_HS2C_USER_RE_LOGIN.Result.SUCCESS : PKT_HS2C_USER_RE_LOGIN.Result.UNKNOWN_ERROR);
                    p.m_gameToken = a.GameToken;
                    c.Send(503, p);
                    return "USER_RE_LOGIN -> " + (PKT_HS2C_USER_RE_LOGIN.Result)p.m_result;
                }
                case 504: return InitNewVi(c, new PKT_C2HS_INIT_NEW_VI(ref r));
                case 1000: return GetMyInfo(c, new PKT_C2HS_GET_MY_INFO(ref r).m_taskId);
                case 1016:
                {
                    PKT_C2HS_GET_MY_ITEM_INFO q = new PKT_C2HS_GET_MY_ITEM_INFO(ref r);
                    c.Send(1017, new PKT_HS2C_GET_MY_ITEM_INFO(), q.m_taskId);
                    return "GET_MY_ITEM_INFO -> done";
                }
                case 1500:
                {
                    PKT_C2HS_GET_MY_MAIL_LIST q = new PKT_C2HS_GET_MY_MAIL_LIST(ref r);
                    SendMails(c, a.Mails);
                    c.Send(1504, new PKT_HS2C_GET_MY_MAIL_LIST_END(), q.m_taskId);
                    return "GET_MY_MAIL_LIST -> " + a.Mails.Count + " mail(s)";
                }
                case 1505: return ReceiveMail(c, new PKT_C2HS_RECEIVE_MAIL_ITEM(ref r));
                case 1507:
                {
                    PKT_C2HS_READ_ALL_MAIL q = new PKT_C2HS_READ_ALL_MAIL(ref r);
                    c.Send(1508, new PKT_HS2C_READ_ALL_MAIL(), q.m_taskId);
                    return "READ_ALL_MAIL -> done";
                }
                case 2000:
                {
                    PKT_C2HS_ENTER_COMMUNITY q = new PKT_C2HS_ENTER_COMMUNITY(ref r);
                    return EnterCommunity(c, q.m_taskId, q.m_communityName);
                }
                case 2001:
                {
                    PKT_C2HS_ENTER_COMMUNITY_NEW_VI q = new PKT_C2HS_ENTER_COMMUNITY_NEW_VI(ref r);
                    return EnterCommunity(c, q.m_taskId, "1");
                }
                case 2004:
                {
                    PKT_C2HS_CHAT_MSG q = new PKT_C2HS_CHAT_MSG(ref r);
                    PKT_HS2C_CHAT_MSG p = new PKT_HS2C_CHAT_MSG();
                    p.m_chatMsg = ChatMessage(q.m_communityType, q.m_chatMsg);
                    Broadcast(2005, p);
                    return "CHAT_MSG type " + q.m_communityType + " '" + q.m_chatMsg + "' -> to channel " + a.ChatChannel;
                }
                case 2006:
                {
                    PKT_C2HS_CHAT_MSG_ITEM q = new PKT_C2HS_CHAT_MSG_ITEM(ref r);
                    PKT_HS2C_CHAT_MSG_ITEM p = new PKT_HS2C_CHAT_MSG_ITEM();
                    p.m_item = q.m_item;
                    p.m_chatMsg = ChatMessage(q.m_communityType, q.m_chatMsg);
                    Broadcast(2007, p);
                    return "CHAT_MSG_ITEM '" + q.m_chatMsg + "' -> to channel " + a.ChatChannel;
                }
                case 2500: return EnterShop(c, new PKT_C2HS_ENTER_SHOP(ref r).m_taskId);
                case 2503: return EnterPackageShop(c, new PKT_C2HS_ENTER_PACKAGE_SHOP(ref r).m_taskId);
                case 2507:
                {
                    PKT_HS2C_BEGIN_AD p = new PKT_HS2C_BEGIN_AD();
                    p.m_result = (byte)PKT_HS2C_BEGIN_AD.Result.SUCCESS;
                    c.Send(2508, p);
                    return "BEGIN_AD -> SUCCESS";
                }
                case 2509: return EndAd(c, new PKT_C2HS_END_AD(ref r));
                case 2511: return Gamble(c, new PKT_C2HS_GAMBLE_ITEM(ref r));
                case 2513: return BuyShopItem(c, new PKT_C2HS_BUY_SHOP_ITEM(ref r));
                case 2515: return BuyPackage(c, new PKT_C2HS_BUY_SHOP_PACKAGE_ITEM(ref r));
                case 2517: return BuySlot(c, new PKT_C2HS_BUY_SHOP_SLOT(ref r));
                case 2520:
                {
                    PKT_C2HS_CHECK_BILL q = new PKT_C2HS_CHECK_BILL(ref r);
                    ShopRow row;
                    Data.Shop.TryGetValue(q.m_shopIdx, out row);
                    return RefuseBill(c, q.m_taskId, row != null ? row.ProductId : string.Empty);
                }
                case 2521:
                {
                    PKT_C2HS_CHECK_BILL_DEV q = new PKT_C2HS_CHECK_BILL_DEV(ref r);
                    return RefuseBill(c, q.m_taskId, q.m_productId);
                }
                case 3000:
                {
                    PKT_C2HS_ENTER_WORLD q = new PKT_C2HS_ENTER_WORLD(ref r);
                    a.CurrentFloor = q.m_floorId;
                    c.Send(3010, new PKT_HS2C_DROP_ITEM_COUNT());
                    PKT_HS2C_ENTER_WORLD p = new PKT_HS2C_ENTER_WORLD();
                    p.m_result = (byte)PKT_HS2C_ENTER_WORLD.Result.SUCCESS;
                    p.m_floorId = q.m_floorId;
                    c.Send(3001, p, q.m_taskId);
                    return "ENTER_WORLD floor " + q.m_floorId + " -> SUCCESS";
                }
                case 3002: return WarpEnterWorld(c, new PKT_C2HS_WARP_ENTER_WORLD(ref r));
                case 3004:
                {
                    PKT_C2HS_ENTER_TOWER q = new PKT_C2HS_ENTER_TOWER(ref r);
                    PKT_HS2C_ENTER_TOWER p = new PKT_HS2C_ENTER_TOWER();
                    p.m_result = (byte)(q.m_floorId == a.TowerClearFloor + 1 ? PKT_HS2C_ENTER_TOWER.Result.SUCCESS : PKT_HS2C_ENTER_TOWER.Result.UNKNOWN_ERROR);
                    p.m_floorId = q.m_floorId;
                    c.Send(3005, p, q.m_taskId);
                    return "ENTER_TOWER floor " + q.m_floorId + " -> " + (PKT_HS2C_ENTER_TOWER.Result)p.m_result;
                }
                case 3006:
                {
                    PKT_C2HS_LEAVE_TOWER q = new PKT_C2HS_LEAVE_TOWER(ref r);
                    if (q.m_isClear && q.m_floorId > a.TowerClearFloor)
                        a.TowerClearFloor = q.m_floorId;
                    PKT_HS2C_LEAVE_TOWER p = new PKT_HS2C_LEAVE_TOWER();
                    p.m_result = (byte)PKT_HS2C_LEAVE_TOWER.Result.SUCCESS;
                    p.m_clearFloorId = (ushort)a.TowerClearFloor;
                    c.Send(3007, p, q.m_taskId);
                    return "LEAVE_TOWER floor " + q.m_floorId + (q.m_isClear ? " cleared" : " failed") + " -> tower floor " + a.TowerClearFloor;
                }
                case 3008: return RewardTower(c, new PKT_C2HS_REWARD_CHALLENGE_TOWER(ref r));
                case 3011:
                {
                    PKT_C2HS_END_FLOOR q = new PKT_C2HS_END_FLOOR(ref r);
                    return EndFloor(c, q);
                }
                case 3014: return ReturnLobby(c, new PKT_C2HS_RETURN_LOBBY(ref r));
                case 3017:
                {
                    PKT_C2HS_LEVEL_UP q = new PKT_C2HS_LEVEL_UP(ref r);
                    AddExp(q.m_accoumExp);
                    PKT_HS2C_LEVEL_UP p = new PKT_HS2C_LEVEL_UP();
                    p.m_result = (byte)PKT_HS2C_LEVEL_UP.Result.SUCCESS;
                    p.m_level = a.Level;
                    p.m_statusInfo = a.Status;
                    c.Send(3018, p);
                    return "LEVEL_UP exp +" + q.m_accoumExp + " -> level " + a.Level + ", exp " + a.Exp;
                }
                case 3019:
                {
                    PKT_C2HS_RESURRECTION q = new PKT_C2HS_RESURRECTION(ref r);
                    PKT_HS2C_RESURRECTION p = new PKT_HS2C_RESURRECTION();
                    p.m_result = (byte)PKT_HS2C_RESURRECTION.Result.SUCCESS;
                    c.Send(3020, p, q.m_taskId);
                    return "RESURRECTION -> SUCCESS";
                }
                case 3021: return EnchantSlot(c, new PKT_C2HS_ENCHANT_SLOT(ref r));
                case 3023: return Refine(c, new PKT_C2HS_REFINE_ITEM(ref r));
                case 3500: return Identify(c, new PKT_C2HS_IDENTIFY_ITEM(ref r));
                case 3502: return OpenBox(c, new PKT_C2HS_OPEN_RANDOM_BOX(ref r));
                case 3504:
                {
                    PKT_C2HS_USE_ITEM q = new PKT_C2HS_USE_ITEM(ref r);
                    ServerItem stack;
                    bool used = a.TakeFromStack((int)q.m_itemIndex, q.m_useCount, out stack);
                    PKT_HS2C_USE_ITEM p = new PKT_HS2C_USE_ITEM();
                    p.m_result = (byte)(used ? PKT_HS2C_USE_ITEM.Result.SUCCESS : PKT_HS2C_USE_ITEM.Result.UNKNOWN_ERROR);
                    if (stack != null)
                        p.m_usedObject = stack.ToSimple();
                    c.Send(3505, p);
                    return "USE_ITEM " + q.m_itemIndex + " x" + q.m_useCount + " -> " + (used ? "left " + stack.Count : "refused");
                }
                case 3506: return Sell(c, new PKT_C2HS_SELL_ITEM(ref r));
                case 3508: return Decompose(c, new PKT_C2HS_DECOMPOSITION_ITEM(ref r));
                case 3510: return Equip(c, new PKT_C2HS_EQUIP_ITEM(ref r));
                case 3512:
                {
                    PKT_C2HS_UNEQUIP_ITEM q = new PKT_C2HS_UNEQUIP_ITEM(ref r);
                    eITEM_SLOT slot = (eITEM_SLOT)(q.m_equipSlot - 1);
                    ServerItem item;
                    bool done = a.Equipped.TryGetValue(slot, out item);
                    if (done)
                    {
                        a.Equipped.Remove(slot);
                        a.Storage.Add(item);
                        SendStorage(c, new List<ServerItem> { item });
                    }
                    PKT_HS2C_UNEQUIP_ITEM p = new PKT_HS2C_UNEQUIP_ITEM();
                    p.m_result = (byte)(done ? PKT_HS2C_UNEQUIP_ITEM.Result.SUCCESS : PKT_HS2C_UNEQUIP_ITEM.Result.UNKNOWN_ERROR);
                    c.Send(3513, p);
                    return "UNEQUIP_ITEM " + slot + " -> " + (PKT_HS2C_UNEQUIP_ITEM.Result)p.m_result;
                }
                case 3514: return BagToStorage(c, new PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM(ref r));
                case 4003: return ReceiveAchievement(c, new PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref r));
                case 4500: return Ranking(c, new PKT_C2HS_GET_RANKING(ref r));
                case 5000: return EventList(c, new PKT_C2HS_GET_EVENT_LIST(ref r).m_taskId);
                case 5005: return EventReward(c, new PKT_C2HS_GET_REWARD_EVENT_ITEM(ref r));
                case 5007: return Coupon(c, new PKT_C2HS_USE_CUPON(ref r));
                case 5500:
                {
                    PKT_C2HS_GET_PACKAGE_STATUS_INFO q = new PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref r);
                    SendPackages(c, a.Packages);
                    PKT_HS2C_GET_PACKAGE_STATUS_INFO p = new PKT_HS2C_GET_PACKAGE_STATUS_INFO();
                    p.m_result = (byte)PKT_HS2C_GET_PACKAGE_STATUS_INFO.Result.SUCCESS;
                    c.Send(5502, p, q.m_taskId);
                    return "GET_PACKAGE_STATUS_INFO -> " + a.Packages.Count + " package(s)";
                }
                case 5504: return RewardPackage(c, new PKT_C2HS_REWARD_PACKAGE(ref r));
                case 6500:
                {
                    PKT_C2HS_EQUIP_MERCENARY q = new PKT_C2HS_EQUIP_MERCENARY(ref r);
                    PKT_HS2C_EQUIP_MERCENARY p = new PKT_HS2C_EQUIP_MERCENARY();
                    p.m_result = (byte)PKT_HS2C_EQUIP_MERCENARY.Result.UNKNOWN_ERROR;   // the account has no mercenaries
                    c.Send(6501, p, q.m_taskId);
                    return "EQUIP_MERCENARY " + q.m_mercenaryID + " -> UNKNOWN_ERROR (no such mercenary)";
                }
                case 7000: return RewardQuest(c, new PKT_C2HS_REWARD_QUEST(ref r));
            }
            return "protocol " + protocol + " not answered";
        }

        // ---- login ----

        private string UserLogin(Connection c, PKT_C2HS_USER_LOGIN q)
        {
            Account a = Account;
            PKT_HS2C_USER_LOGIN p = new PKT_HS2C_USER_LOGIN();
            p.m_hostRoomId = q.m_hostRoomID;
            if (q.m_accountId != a.AccountId || q.m_otpkey != a.OtpKey)
            {
                p.m_result = (byte)PKT_HS2C_USER_LOGIN.Result.UNKNOWN_ERROR;
                p.m_gameToken = string.Empty;
            }
            else
            {
                a.GameToken = Guid.NewGuid().ToString("N");
                p.m_gameToken = a.GameToken;
                p.m_result = (byte)(a.Name == null ? PKT_HS2C_USER_LOGIN.Result.NEW_VI : PKT_HS2C_USER_LOGIN.Result.SUCCESS);
            }
            c.Send(501, p, q.m_taskId);
            return "USER_LOGIN account " + q.m_accountId + " -> " + (PKT_HS2C_USER_LOGIN.Result)p.m_result;
        }

        private string InitNewVi(Connection c, PKT_C2HS_INIT_NEW_VI q)
        {
            Account a = Account;
            PKT_HS2C_INIT_NEW_VI p = new PKT_HS2C_INIT_NEW_VI();
            p.m_result = (byte)PKT_HS2C_INIT_NEW_VI.Result.SUCCESS;
            if (a.Name != null || string.IsNullOrEmpty(q.m_nickName))
                p.m_result = (byte)PKT_HS2C_INIT_NEW_VI.Result.UNKNOWN_ERROR;
            else
            {
                a.Name = q.m_nickName;
                a.HeroIndex = q.m_heroIndex;
            }
            c.Send(505, p, q.m_taskId);
            return "INIT_NEW_VI '" + q.m_nickName + "' -> " + (PKT_HS2C_INIT_NEW_VI.Result)p.m_result;
        }

        // Everything the client keeps about its account, hero first (the later handlers use KMy.ChampInfo), a mail before its items.
        private string GetMyInfo(Connection c, uint taskId)
        {
            Account a = Account;

            PKT_HS2C_GET_MY_ACCOUNT_INFO account = new PKT_HS2C_GET_MY_ACCOUNT_INFO();
            account.m_accountInfo = new AccountInfo();
            account.m_accountInfo.m_accountId = a.AccountId;
            account.m_accountInfo.m_name = a.Name ?? string.Empty;
            account.m_accountInfo.m_dbid = 1;
            account.m_accountInfo.m_cash = a.Diamonds;
            account.m_accountInfo.m_gold = a.Gold;
            account.m_accountInfo.m_storageCount = a.StorageSlots;
            account.m_accountInfo.m_lastChatChannel = a.ChatChannel;
            c.Send(1001, account);

            PKT_HS2C_GET_MY_HERO_INFO hero = new PKT_HS2C_GET_MY_HERO_INFO();
            hero.m_heroInfo = new HeroInfo();
            hero.m_heroInfo.m_heroId = a.HeroId;
            hero.m_heroInfo.m_accountId = a.AccountId;
            hero.m_heroInfo.m_heroIndex = a.HeroIndex;
            hero.m_heroInfo.m_exp = a.Exp;
            hero.m_heroInfo.m_travelBagSlotCount = a.BagSlots;
            hero.m_heroInfo.m_isMain = 1;
            hero.m_heroInfo.m_heroLevel = a.Level;
            hero.m_heroInfo.m_statPoint = a.StatPoint;
            hero.m_heroInfo.m_statusInfo = a.Status;
            hero.m_heroInfo.m_worldInfo.m_portalFloor = a.PortalFloor;
            hero.m_heroInfo.m_worldInfo.m_currentFloor = a.CurrentFloor;
            hero.m_heroInfo.m_worldInfo.m_topFloor = a.TopFloor;
            hero.m_heroInfo.m_towerInfo.m_clearFloor = a.TowerClearFloor;
            hero.m_heroInfo.m_towerInfo.m_lastRewardFloor = a.TowerRewardFloor;
            c.Send(1002, hero);

            PKT_HS2C_GET_HERO_ENCHANT_INFOS enchant = new PKT_HS2C_GET_HERO_ENCHANT_INFOS();
            enchant.m_enchantInfos = new List<W2HeroEnchantInfo>();
            foreach (KeyValuePair<eITEM_CATEGORY, long> level in a.EnchantLevels)
                enchant.m_enchantInfos.Add(EnchantInfo(level.Key, level.Value));
            c.Send(1003, enchant);

            PKT_HS2C_GET_HERO_QUEST_INFO quest = new PKT_HS2C_GET_HERO_QUEST_INFO();
            quest.m_questInfo = new W2QuestInfo();
            quest.m_questInfo.m_questIndex = a.QuestIndex;
            quest.m_questInfo.m_questProgress = a.QuestProgress;
            c.Send(1004, quest);

            c.Send(1005, new PKT_HS2C_GET_MERCENARY_LIST());

            PKT_HS2C_GET_MY_EQUIP_ITEMS equip = new PKT_HS2C_GET_MY_EQUIP_ITEMS();
            equip.m_equipItems = new List<W2EquipItem>();
            foreach (KeyValuePair<eITEM_SLOT, ServerItem> e in a.Equipped)
                equip.m_equipItems.Add(EquipItem(e.Key, e.Value));
            c.Send(1007, equip);

            SendStorage(c, a.Storage);
            c.Send(1009, (ref PacketWriter ar) => { });
            c.Send(1011, (ref PacketWriter ar) => { });
            SendBag(c);
            c.Send(1013, (ref PacketWriter ar) => { });

            SendMails(c, a.Mails);
            PKT_HS2C_NOTICE_MAIL_COUNT count = new PKT_HS2C_NOTICE_MAIL_COUNT();
            count.m_mailCount = a.Mails.Count;
            c.Send(1014, count);

            PKT_HS2C_GET_ACHIEVEMENT_INFOS achievements = new PKT_HS2C_GET_ACHIEVEMENT_INFOS();
            achievements.m_userAchievementInfo = new List<W2AchievementInfo>();
            foreach (string type in AchievementTypes())
                achievements.m_userAchievementInfo.Add(AchievementInfo(type));
            c.Send(4000, achievements);
            c.Send(4001, (ref PacketWriter ar) => { });

            PKT_HS2C_GET_MY_INFO done = new PKT_HS2C_GET_MY_INFO();
            done.m_result = (byte)PKT_HS2C_GET_MY_INFO.Result.SUCCESS;
            c.Send(1015, done, taskId);
            return "GET_MY_INFO -> '" + a.Name + "' level " + a.Level + ", gold " + a.Gold + ", diamonds " + a.Diamonds
                + ", " + a.Storage.Count + " stored, " + a.Equipped.Count + " equipped, " + a.Mails.Count + " mail(s)";
        }

        // ---- mail ----

        private string ReceiveMail(Connection c, PKT_C2HS_RECEIVE_MAIL_ITEM q)
        {
            Account a = Account;
            ServerMail mail = a.FindMail(q.m_mailID);
            PKT_HS2C_RECEIVE_MAIL_ITEM p = new PKT_HS2C_RECEIVE_MAIL_ITEM();
            p.m_mailID = q.m_mailID;
            p.m_items = new List<W2MailItem>();
            if (mail == null)
                p.m_result = (byte)PKT_HS2C_RECEIVE_MAIL_ITEM.Result.UNKNOWN_ERROR;
            else if (a.Storage.Count + mail.Items.FindAll(i => !i.Stack).Count > a.StorageSlots)
                p.m_result = (byte)PKT_HS2C_RECEIVE_MAIL_ITEM.Result.INVENTORY_FULL;
            else
            {
                List<ServerItem> changed = new List<ServerItem>();
                foreach (ServerItem item in mail.Items)
                {
                    p.m_items.Add(MailItem(mail, item));
                    ServerItem stored = a.PutInStorage(item);
                    if (stored != null && !changed.Contains(stored))
                        changed.Add(stored);
                }
                a.Mails.Remove(mail);
                SendMoney(c);
                SendStorage(c, changed);
                p.m_result = (byte)PKT_HS2C_RECEIVE_MAIL_ITEM.Result.SUCCESS;
            }
            c.Send(1506, p, q.m_taskId);
            return "RECEIVE_MAIL_ITEM " + q.m_mailID + " -> " + (PKT_HS2C_RECEIVE_MAIL_ITEM.Result)p.m_result + ", " + p.m_items.Count + " item(s) to storage";
        }

        private void SendMails(Connection c, List<ServerMail> mails)
        {
            PKT_HS2C_GET_MY_MAIL_LIST list = new PKT_HS2C_GET_MY_MAIL_LIST();
            list.m_mailList = new List<MailInfo>();
            PKT_HS2C_GET_MY_MAIL_ITEM_LIST items = new PKT_HS2C_GET_MY_MAIL_ITEM_LIST();
            items.m_itemList = new List<W2MailItem>();
            foreach (ServerMail mail in mails)
            {
                list.m_mailList.Add(mail.ToMailInfo());
                foreach (ServerItem item in mail.Items)
                    items.m_itemList.Add(MailItem(mail, item));
            }
            c.Send(1501, list);
            c.Send(1502, items);
            c.Send(1503, new PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST());
        }

        private static W2MailItem MailItem(ServerMail mail, ServerItem item)
        {
            W2MailItem mailItem = new W2MailItem();
            mailItem.m_mailId = mail.Id;
            mailItem.m_mailItemId = item.Id;
            mailItem.m_item = item.ToSimple();
            return mailItem;
        }

        // A mail with an item (and its bonus item) of the tables, as purchases, events and coupons send.
        private ServerMail SendItemMail(Connection c, string title, int index, int count, int bonusIndex, int bonusCount)
        {
            Account a = Account;
            ServerMail mail = a.NewMail(title, "상점");
            a.AddToMail(mail, index, count);
            a.AddToMail(mail, bonusIndex, bonusCount);
            a.Mails.Add(mail);
            SendMails(c, new List<ServerMail> { mail });
            return mail;
        }

        // ---- community ----

        private string EnterCommunity(Connection c, uint taskId, string name)
        {
            Account.ChatChannel = name;
            PKT_HS2C_ENTER_COMMUNITY p = new PKT_HS2C_ENTER_COMMUNITY();
            p.m_result = (byte)PKT_HS2C_ENTER_COMMUNITY.Result.SUCCESS;
            p.m_communityName = name;
            c.Send(2002, p, taskId);
            return "ENTER_COMMUNITY -> channel " + name;
        }

        private ChatMsgInfo ChatMessage(byte type, string text)
        {
            ChatMsgInfo message = new ChatMsgInfo();
            message.m_chatType = type;
            message.m_senderName = Account.Name ?? string.Empty;
            message.m_chatMsg = text;
            message.m_timeStamp = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
            return message;
        }

        private void Broadcast(ushort protocol, object pkt)
        {
            List<Connection> hosts;
            lock (m_connections)
                hosts = new List<Connection>(m_hostConnections);
            foreach (Connection host in hosts)
                host.Send(protocol, pkt);
        }

        // ---- shop ----

        private string EnterShop(Connection c, uint taskId)
        {
            PKT_HS2C_SELLING_ITEM_LIST list = new PKT_HS2C_SELLING_ITEM_LIST();
            list.m_sellingItems = new List<W2SellingItem>();
            foreach (ShopRow row in Data.Shop.Values)
            {
                W2SellingItem item = new W2SellingItem();
                item.m_idx = (uint)row.Index;
                item.m_itemIndex = (uint)row.ItemIndex;
                item.m_itemCount = row.ItemCount;
                item.m_bonusIndex = (uint)row.BonusIndex;
                item.m_bonusCount = row.BonusCount;
                item.m_packIdx = row.PackageIndex;
                item.m_buyCnt = (ushort)row.BuyPossibleCount;
                item.m_priceType = (byte)row.PriceType;
                item.m_price = row.Price;
                item.m_productId = row.ProductId;
                list.m_sellingItems.Add(item);
            }
            c.Send(2501, list);
            PKT_HS2C_ENTER_SHOP p = new PKT_HS2C_ENTER_SHOP();
            p.m_result = (byte)PKT_HS2C_ENTER_SHOP.Result.SUCCESS;
            c.Send(2502, p, taskId);
            return "ENTER_SHOP -> " + list.m_sellingItems.Count + " item(s)";
        }

        private string EnterPackageShop(Connection c, uint taskId)
        {
            PKT_HS2C_SELLING_PACKAGE_LIST list = new PKT_HS2C_SELLING_PACKAGE_LIST();
            list.m_sellingPackageList = new List<W2SellingPackageData>();
            foreach (PackageRow row in Data.Packages.Values)
            {
                W2SellingPackageData package = new W2SellingPackageData();
                package.m_idx = (uint)row.Index;
                package.m_selling = row.Selling;
                package.m_PackageGroupID = row.GroupId;
                package.m_BuyHeroLevelMin = row.HeroLevelMin;
                package.m_BuyHeroLevelMax = row.HeroLevelMax;
                package.m_BuyFloorLevelMin = row.FloorMin;
                package.m_BuyFloorLevelMax = row.FloorMax;
                package.m_priceType = (byte)row.PriceType;
                package.m_price = row.Price;
                package.m_bonusIndex = (uint)row.BonusIndex;
                package.m_bonusCount = row.BonusCount;
                package.m_productId = row.ProductId;
                list.m_sellingPackageList.Add(package);
            }
            c.Send(2504, list);
            c.Send(2505, new PKT_HS2C_SELLING_MERCENARY_LIST());
            PKT_HS2C_ENTER_PACKAGE_SHOP p = new PKT_HS2C_ENTER_PACKAGE_SHOP();
            p.m_result = (byte)PKT_HS2C_ENTER_PACKAGE_SHOP.Result.SUCCESS;
            c.Send(2506, p, taskId);
            return "ENTER_PACKAGE_SHOP -> " + list.m_sellingPackageList.Count + " package(s)";
        }

        // Gold or diamond purchases: the price is taken and the item (with its bonus) is sent to the mail.
        private string BuyShopItem(Connection c, PKT_C2HS_BUY_SHOP_ITEM q)
        {
            Account a = Account;
            ShopRow row;
            Data.Shop.TryGetValue(q.m_shopIdx, out row);
            PKT_HS2C_BUY_SHOP_ITEM p = new PKT_HS2C_BUY_SHOP_ITEM();
            string line;
            if (row == null || !IsGameMoney(row.PriceType))
            {
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.UNKNOWN_ERROR;
                line = row == null ? "no such item" : "refused (" + (ePRICE_TYPE)row.PriceType + " is not sold here)";
            }
            else if (!a.Pay(row.PriceType, row.Price))
            {
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.NOT_MONEY;
                line = "NOT_MONEY (" + (ePRICE_TYPE)row.PriceType + " " + row.Price + ")";
            }
            else
            {
                SendMoney(c);
                ServerMail mail = SendItemMail(c, "상점 구매", row.ItemIndex, row.ItemCount, row.BonusIndex, row.BonusCount);
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.SUCCESS;
                line = "SUCCESS, paid " + row.Price + " " + (ePRICE_TYPE)row.PriceType + ", item " + row.ItemIndex + " x" + row.ItemCount + " in mail " + mail.Id;
            }
            c.Send(2514, p, q.m_taskId);
            return "BUY_SHOP_ITEM " + q.m_shopIdx + " -> " + line;
        }

        private string BuyPackage(Connection c, PKT_C2HS_BUY_SHOP_PACKAGE_ITEM q)
        {
            Account a = Account;
            PackageRow row;
            Data.Packages.TryGetValue(q.m_shopPackageIdx, out row);
            PKT_HS2C_BUY_SHOP_PACKAGE_ITEM p = new PKT_HS2C_BUY_SHOP_PACKAGE_ITEM();
            string line;
            if (row == null || !IsGameMoney(row.PriceType))
            {
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.UNKNOWN_ERROR;
                line = row == null ? "no such package" : "refused (" + (ePRICE_TYPE)row.PriceType + " is not sold here)";
            }
            else if (a.Packages.Exists(pk => pk.Index == row.Index))
            {
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.HAVE_SAME_ITEM;
                line = "HAVE_SAME_ITEM";
            }
            else if (!a.Pay(row.PriceType, row.Price))
            {
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.NOT_MONEY;
                line = "NOT_MONEY";
            }
            else
            {
                ServerPackage package = new ServerPackage();
                package.Id = a.NewId();
                package.Index = row.Index;
                package.LastReceived = DateTime.Now.AddDays(-1);
                a.Packages.Add(package);
                SendMoney(c);
                if (row.BonusIndex != 0)
                    SendItemMail(c, "패키지 구매", row.BonusIndex, row.BonusCount, 0, 0);
                SendPackages(c, new List<ServerPackage> { package });
                PKT_HS2C_ACTIVE_PACKAGE active = new PKT_HS2C_ACTIVE_PACKAGE();
                active.m_packageID = package.Id;
                c.Send(5503, active);
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.SUCCESS;
                p.m_packageId = package.Id;
                line = "SUCCESS, package " + package.Id;
            }
            c.Send(2516, p, q.m_taskId);
            return "BUY_SHOP_PACKAGE_ITEM " + q.m_shopPackageIdx + " -> " + line;
        }

        // Storage or bag slots for diamonds (INVENTORYSLOTSHOP; the bag rows are 1001 on, as KInventoryWindow asks for them).
        private string BuySlot(Connection c, PKT_C2HS_BUY_SHOP_SLOT q)
        {
            Account a = Account;
            SlotShopRow row;
            Data.SlotShop.TryGetValue(q.m_shopIdx, out row);
            PKT_HS2C_BUY_SHOP_SLOT p = new PKT_HS2C_BUY_SHOP_SLOT();
            bool bought = row != null && a.Pay(row.PriceType, row.Price);
            if (bought)
            {
                if (row.Index >= 1001)
                    a.BagSlots += row.BuyCount;
                else
                    a.StorageSlots += row.BuyCount;
                SendMoney(c);
            }
            p.m_result = (byte)(bought ? PKT_HS2C_BUY_SHOP_SLOT.Result.SUCCESS : PKT_HS2C_BUY_SHOP_SLOT.Result.UNKNOWN_ERROR);
            p.m_storageSlotCount = a.StorageSlots;
            p.m_travelBagSlotCount = a.BagSlots;
            c.Send(2518, p, q.m_taskId);
            return "BUY_SHOP_SLOT " + q.m_shopIdx + " -> " + (bought ? "storage " + a.StorageSlots + ", bag " + a.BagSlots + ", diamonds " + a.Diamonds : "refused");
        }

        // Ad rewards go straight to storage (EndADTask reads the stack list).
        private string EndAd(Connection c, PKT_C2HS_END_AD q)
        {
            Account a = Account;
            ShopRow row;
            Data.Shop.TryGetValue(q.m_shopIdx, out row);
            PKT_HS2C_END_AD p = new PKT_HS2C_END_AD();
            bool given = row != null && (ePRICE_TYPE)row.PriceType == ePRICE_TYPE.AD;
            if (given)
            {
                List<ServerItem> changed = a.AddToStorage(row.ItemIndex, row.ItemCount);
                changed.AddRange(a.AddToStorage(row.BonusIndex, row.BonusCount));
                SendMoney(c);
                SendStorage(c, changed);
            }
            p.m_result = (byte)(given ? PKT_HS2C_END_AD.Result.SUCCESS : PKT_HS2C_END_AD.Result.UNKNOWN_ERROR);
            c.Send(2510, p, q.m_taskId);
            return "END_AD " + q.m_shopIdx + " -> " + (given ? "item " + row.ItemIndex + " x" + row.ItemCount + " to storage" : "refused");
        }

        // A random item of the gamble row's slot from the item tables.
        private string Gamble(Connection c, PKT_C2HS_GAMBLE_ITEM q)
        {
            Account a = Account;
            GambleRow row = Data.Gambles.Find(g => g.Index == q.m_gambleIndex);
            PKT_HS2C_GAMBLE_ITEM p = new PKT_HS2C_GAMBLE_ITEM();
            string line;
            List<ItemRow> rows = Data.Equipments.FindAll(i => row != null && (int)i.Slot == row.SlotType);
            if (rows.Count == 0)
                rows = Data.Equipments;
            if (row == null || rows.Count == 0)
            {
                p.m_result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.UNKNOWN_ERROR;
                line = "UNKNOWN_ERROR";
            }
            else if (!a.Pay(row.PriceType, row.Price))
            {
                p.m_result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.NOT_MONEY;
                line = "NOT_MONEY";
            }
            else
            {
                ServerItem item = a.NewItem(rows[m_random.Next(rows.Count)], 1);
                a.Storage.Add(item);
                SendMoney(c);
                SendStorage(c, new List<ServerItem> { item });
                p.m_result = (byte)PKT_HS2C_GAMBLE_ITEM.Result.SUCCESS;
                p.m_item = item.ToW2Item();
                line = "SUCCESS, item " + item.Index + " (id " + item.Id + ")";
            }
            c.Send(2512, p, q.m_taskId);
            return "GAMBLE_ITEM " + q.m_gambleIndex + " -> " + line;
        }

        // Real-money purchases: this stand-in has no store behind it, so every bill fails.
        private string RefuseBill(Connection c, uint taskId, string productId)
        {
            PKT_HS2C_CHECK_BILL p = new PKT_HS2C_CHECK_BILL();
            p.m_result = (byte)PKT_HS2C_CHECK_BILL.Result.UNKNOWN_ERROR;
            p.m_productId = productId ?? string.Empty;
            c.Send(2522, p, taskId);
            return "CHECK_BILL '" + p.m_productId + "' -> UNKNOWN_ERROR (no real-money store)";
        }

        private static bool IsGameMoney(int priceType)
        {
            return (ePRICE_TYPE)priceType == ePRICE_TYPE.GOLD || (ePRICE_TYPE)priceType == ePRICE_TYPE.DIAMOND;
        }

        // ---- world ----

        private string WarpEnterWorld(Connection c, PKT_C2HS_WARP_ENTER_WORLD q)
        {
            Account a = Account;
            ServerItem stack;
            PKT_HS2C_WARP_ENTER_WORLD p = new PKT_HS2C_WARP_ENTER_WORLD();
            p.m_floorId = q.m_floorId;
            if (a.TakeFromStack(Account.WarpStone, 1, out stack))
            {
                a.CurrentFloor = q.m_floorId;
                SendStorage(c, new List<ServerItem> { stack });
                p.m_result = (byte)PKT_HS2C_WARP_ENTER_WORLD.Result.SUCCESS;
            }
            else
                p.m_result = (byte)PKT_HS2C_WARP_ENTER_WORLD.Result.NEED_WARP_STONE;
            c.Send(3003, p, q.m_taskId);
            return "WARP_ENTER_WORLD floor " + q.m_floorId + " -> " + (PKT_HS2C_WARP_ENTER_WORLD.Result)p.m_result;
        }

        // Floor cleared: exp, gold and kills are added, the floor's items go to the travel bag.
        private string EndFloor(Connection c, PKT_C2HS_END_FLOOR q)
        {
            Account a = Account;
            AddExp(q.m_getCurrentFloorExp);
            a.Gold += q.m_getGold;
            AddKills(q.m_monsterKillInfo);
            foreach (W2SimpleItem drop in q.m_dropItems)
            {
                ServerItem item = DropItem(drop, q.m_floorId);
                if (item != null)
                    a.Bag.Add(item);
            }
            a.CurrentFloor = q.m_floorId + 1;

            SendMoney(c);
            SendBag(c);
            c.Send(3010, new PKT_HS2C_DROP_ITEM_COUNT());
            if (q.m_floorId > a.TopFloor)
            {
                a.TopFloor = q.m_floorId;
                PKT_HS2C_UPDATE_TOP_FLOOR top = new PKT_HS2C_UPDATE_TOP_FLOOR();
                top.m_topFloor = a.TopFloor;
                c.Send(3013, top);
            }
            SendProgress(c);

            PKT_HS2C_END_FLOOR p = new PKT_HS2C_END_FLOOR();
            p.m_result = (byte)PKT_HS2C_END_FLOOR.Result.SUCCESS;
            p.m_currentExp = a.Exp;
            c.Send(3012, p, q.m_taskId);
            return "END_FLOOR " + q.m_floorId + " exp +" + q.m_getCurrentFloorExp + " gold +" + q.m_getGold + " items " + q.m_dropItems.Count
                + " -> level " + a.Level + ", exp " + a.Exp + ", gold " + a.Gold + ", bag " + a.Bag.Count + ", top floor " + a.TopFloor;
        }

        // Back to the lobby: by portal (a portal stone is used) or after dying; the bag and the floor's items go to storage.
        private string ReturnLobby(Connection c, PKT_C2HS_RETURN_LOBBY q)
        {
            Account a = Account;
            PKT_HS2C_RETURN_LOBBY p = new PKT_HS2C_RETURN_LOBBY();
            List<ServerItem> changed = new List<ServerItem>();
            if (q.m_returnType == (byte)PKT_C2HS_RETURN_LOBBY.Result.USE_PORTAL)
            {
                ServerItem stone;
                if (!a.TakeFromStack(Account.PortalStone, 1, out stone))
                {
                    p.m_result = (byte)PKT_HS2C_RETURN_LOBBY.Result.NOT_HAVE_PORTAL_STONE;
                    p.m_currentExp = a.Exp;
                    c.Send(3015, p, q.m_taskId);
                    return "RETURN_LOBBY by portal -> NOT_HAVE_PORTAL_STONE";
                }
                changed.Add(stone);
                a.PortalFloor = q.m_floorId;
            }
            AddExp(q.m_getCurrentFloorExp);
            a.Gold += q.m_getGold;
            AddKills(q.m_monsterKillInfo);
            List<ServerItem> arriving = new List<ServerItem>(a.Bag);
            a.Bag.Clear();
            foreach (W2SimpleItem drop in q.m_dropItems)
            {
                ServerItem item = DropItem(drop, q.m_floorId);
                if (item != null)
                    arriving.Add(item);
            }
            foreach (ServerItem item in arriving)
            {
                ServerItem stored = a.PutInStorage(item);
                if (stored != null && !changed.Contains(stored))
                    changed.Add(stored);
            }

            SendMoney(c);
            SendStorage(c, changed);
            SendProgress(c);
            p.m_result = (byte)PKT_HS2C_RETURN_LOBBY.Result.SUCCESS;
            p.m_currentExp = a.Exp;
            c.Send(3015, p, q.m_taskId);
            return "RETURN_LOBBY type " + q.m_returnType + " floor " + q.m_floorId + " -> " + arriving.Count + " item(s) to storage, level " + a.Level + ", gold " + a.Gold
                + ", portal stones " + a.CountOf(Account.PortalStone);
        }

        // An item the client picked up on a floor: a known index as it is, an unidentified one (index 0) as a random
        // table item of its type and class that stays hidden until identified.
        private ServerItem DropItem(W2SimpleItem drop, int floor)
        {
            Account a = Account;
            if (drop.m_itemIndex == Account.RandomBox)
                return a.NewBox();
            ItemRow row = drop.m_itemIndex != 0 ? Data.GetItem((int)drop.m_itemIndex) : a.RandomEquipment((eITEM_TYPE)drop.m_itemType, (eITEM_CLASS)drop.m_itemClass, Math.Max(1, floor));
            if (row == null)
                return null;
            ServerItem item = a.NewItem(row, Math.Max(1, drop.m_itemCount));
            if (drop.m_itemIndex == 0)
            {
                item.Class = (eITEM_CLASS)drop.m_itemClass;
                item.Identified = false;
                item.Origin = Math.Max(item.Origin, floor);
                a.UpdatePerformance(item);
            }
            return item;
        }

        private void AddExp(long exp)
        {
            Account.Exp += exp;
            Account.Level = Data.LevelOfExp(Account.Exp);
        }

        private void AddKills(MonsterKillInfo kills)
        {
            Account a = Account;
            a.MonsterKills += kills.m_monsterKill;
            a.BossKills += kills.m_bossMonsterKill;
            QuestRow quest = Data.Quests.Find(qr => qr.Index == a.QuestIndex);
            if (quest != null)
                a.QuestProgress += quest.Type.Contains("BOSS") ? kills.m_bossMonsterKill : kills.m_monsterKill;
        }

        // Quest progress and achievement counts after a floor.
        private void SendProgress(Connection c)
        {
            PKT_HS2C_PROGRESS_QUEST quest = new PKT_HS2C_PROGRESS_QUEST();
            quest.m_questIndex = Account.QuestIndex;
            quest.m_questprogress = Account.QuestProgress;
            c.Send(7002, quest);
            foreach (string type in AchievementTypes())
            {
                PKT_HS2C_UPDATE_ACHIEVEMENT_DATA achievement = new PKT_HS2C_UPDATE_ACHIEVEMENT_DATA();
                achievement.m_userAchievementInfo = AchievementInfo(type);
                c.Send(4002, achievement);
            }
        }

        private string RewardTower(Connection c, PKT_C2HS_REWARD_CHALLENGE_TOWER q)
        {
            Account a = Account;
            TowerRow row;
            Data.Tower.TryGetValue(q.m_floorId, out row);
            PKT_HS2C_REWARD_CHALLENGE_TOWER p = new PKT_HS2C_REWARD_CHALLENGE_TOWER();
            if (row == null || q.m_floorId > a.TowerClearFloor || q.m_floorId <= a.TowerRewardFloor)
            {
                p.m_result = (byte)PKT_HS2C_REWARD_CHALLENGE_TOWER.Result.UNKNOWN_ERROR;
                c.Send(3009, p, q.m_taskId);
                return "REWARD_CHALLENGE_TOWER " + q.m_floorId + " -> refused (tower floor " + a.TowerClearFloor + ", rewarded " + a.TowerRewardFloor + ")";
            }
            List<ServerItem> changed = GiveReward(row.ItemIndex, row.ItemCount, row.ItemType, row.ItemClass);
            a.TowerRewardFloor = a.TowerClearFloor;
            SendMoney(c);
            SendStorage(c, changed);
            p.m_result = (byte)PKT_HS2C_REWARD_CHALLENGE_TOWER.Result.SUCCESS;
            p.m_itemCount = row.ItemCount;
            p.m_rewardItem = changed.Count > 0 ? changed[0].ToSimple() : RewardSimple(row.ItemIndex, row.ItemCount);
            c.Send(3009, p, q.m_taskId);
            return "REWARD_CHALLENGE_TOWER " + q.m_floorId + " -> item " + p.m_rewardItem.m_itemIndex + " x" + row.ItemCount;
        }

        // A reward of the tables: an item index and count, or (index 0) random items of a type and class.
        private List<ServerItem> GiveReward(int index, int count, eITEM_TYPE type, eITEM_CLASS itemClass)
        {
            Account a = Account;
            if (index != 0)
                return a.AddToStorage(index, count);
            List<ServerItem> changed = new List<ServerItem>();
            for (int i = 0; i < count; i++)
            {
                ItemRow row = a.RandomEquipment(type, itemClass, Math.Max(a.Level, 1));
                if (row == null)
                    break;
                ServerItem item = a.NewItem(row, 1);
                item.Class = itemClass;
                a.Storage.Add(item);
                changed.Add(item);
            }
            return changed;
        }

        private static W2SimpleItem RewardSimple(int index, int count)
        {
            W2SimpleItem simple = new W2SimpleItem();
            simple.m_itemIndex = (uint)index;
            simple.m_itemCount = count;
            simple.m_itemType = (ushort)eITEM_TYPE.CONSUMABLE;
            simple.m_itemClass = (ushort)eITEM_CLASS.NORMAL;
            return simple;
        }

        // Mastery enchant: the LEVELTABLE row of the current enchant level gives the gold and enchant-stone price.
        private string EnchantSlot(Connection c, PKT_C2HS_ENCHANT_SLOT q)
        {
            Account a = Account;
            eITEM_CATEGORY category = (eITEM_CATEGORY)q.m_slotType;
            long level = a.EnchantLevel(category);
            LevelRow price = Data.GetLevel((int)level);
            PKT_HS2C_ENCHANT_SLOT p = new PKT_HS2C_ENCHANT_SLOT();
            string line;
            if (price == null || level >= a.Level || a.Gold < price.EnchantGold || a.CountOf(Account.EnchantStone) < price.EnchantStone)
            {
                p.m_result = (byte)PKT_HS2C_ENCHANT_SLOT.Result.UNKNOWN_ERROR;
                line = "refused (level " + level + ", hero level " + a.Level + ")";
            }
            else
            {
                ServerItem stones;
                a.Gold -= price.EnchantGold;
                a.TakeFromStack(Account.EnchantStone, price.EnchantStone, out stones);
                a.EnchantLevels[category] = ++level;
                SendMoney(c);
                if (stones != null)
                    SendStorage(c, new List<ServerItem> { stones });
                p.m_result = (byte)PKT_HS2C_ENCHANT_SLOT.Result.SUCCESS;
                line = "level " + level + ", paid " + price.EnchantGold + " gold and " + price.EnchantStone + " stone(s)";
            }
            p.m_slotInfo = EnchantInfo(category, level);
            c.Send(3022, p, q.m_taskId);
            return "ENCHANT_SLOT " + category + " -> " + line;
        }

        // Refine: one item level up for the LEVELTABLE item-levelup price of the item's level.
        private string Refine(Connection c, PKT_C2HS_REFINE_ITEM q)
        {
            Account a = Account;
            ServerItem item = a.FindStorage(q.m_itemID);
            eITEM_SLOT slot = eITEM_SLOT.MAX;
            foreach (KeyValuePair<eITEM_SLOT, ServerItem> e in a.Equipped)
                if (e.Value.Id == q.m_itemID) { item = e.Value; slot = e.Key; }
            LevelRow price = item != null ? Data.GetLevel(item.Origin + item.Level) : null;
            PKT_HS2C_REFINE_ITEM p = new PKT_HS2C_REFINE_ITEM();
            string line;
            if (item == null || price == null || !item.Identified || a.Gold < price.ItemLevelupPrice || a.TopFloor <= item.Origin + item.Level)
            {
                p.m_result = (byte)PKT_HS2C_REFINE_ITEM.Result.UNKNOWN_ERROR;
                line = "refused";
            }
            else
            {
                a.Gold -= price.ItemLevelupPrice;
                item.Level++;
                a.UpdatePerformance(item);
                SendMoney(c);
                if (slot != eITEM_SLOT.MAX)
                {
                    PKT_HS2C_GET_MY_EQUIP_ITEMS equip = new PKT_HS2C_GET_MY_EQUIP_ITEMS();
                    equip.m_equipItems = new List<W2EquipItem> { EquipItem(slot, item) };
                    c.Send(1007, equip);
                }
                else
                    SendStorage(c, new List<ServerItem> { item });
                p.m_result = (byte)PKT_HS2C_REFINE_ITEM.Result.SUCCESS;
                line = "item level " + (item.Origin + item.Level) + ", paid " + price.ItemLevelupPrice + " gold";
            }
            c.Send(3024, p, q.m_taskId);
            return "REFINE_ITEM " + q.m_itemID + " -> " + line;
        }

        // ---- items ----

        private string Identify(Connection c, PKT_C2HS_IDENTIFY_ITEM q)
        {
            Account a = Account;
            ServerItem item = a.FindStorage(q.m_itemId);
            PKT_HS2C_IDENTIFY_ITEM p = new PKT_HS2C_IDENTIFY_ITEM();
            p.m_itemId = q.m_itemId;
            ServerItem scroll;
            if (item == null || item.Identified)
                p.m_result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.UNKNOWN_ERROR;
            else if (!a.TakeFromStack(Account.IdentifyScroll, 1, out scroll))
                p.m_result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.NOT_HAVE_SCROLL;
            else
            {
                item.Identified = true;
                SendStorage(c, new List<ServerItem> { item });
                p.m_result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.SUCCESS;
            }
            p.m_scrollCount = a.CountOf(Account.IdentifyScroll);
            c.Send(3501, p, q.m_taskId);
            return "IDENTIFY_ITEM " + q.m_itemId + " -> " + (PKT_HS2C_IDENTIFY_ITEM.Result)p.m_result + (item != null ? " item " + item.Index : "") + ", scrolls " + p.m_scrollCount;
        }

        // Random box: ITEM_RANDOMBOX row whose [min, max] holds a roll of 0..99, one of its six counts (as KDataManager.GetRandomBoxItemData).
        private string OpenBox(Connection c, PKT_C2HS_OPEN_RANDOM_BOX q)
        {
            Account a = Account;
            ServerItem box = a.FindStorage(q.m_itemId);
            int roll = m_random.Next(0, 100);
            RandomBoxRow row = Data.RandomBoxes.Find(b => b.Min <= roll && b.Max >= roll);
            PKT_HS2C_OPEN_RANDOM_BOX p = new PKT_HS2C_OPEN_RANDOM_BOX();
            p.m_boxId = q.m_itemId;
            if (box == null || box.Index != Account.RandomBox || row == null)
            {
                p.m_result = (byte)PKT_HS2C_OPEN_RANDOM_BOX.Result.UNKNOWN_ERROR;
                c.Send(3503, p, q.m_taskId);
                return "OPEN_RANDOM_BOX " + q.m_itemId + " -> refused";
            }
            a.Storage.Remove(box);
            int count = row.Counts[m_random.Next(row.Counts.Length)];
            List<ServerItem> changed = a.AddToStorage(row.ItemIndex, count);
            SendStorage(c, changed);
            SendMoney(c);
            ItemRow itemRow = Data.GetItem(row.ItemIndex);
            p.m_result = (byte)PKT_HS2C_OPEN_RANDOM_BOX.Result.SUCCESS;
            p.m_createdItem = RewardSimple(row.ItemIndex, count);
            if (itemRow != null)
            {
                p.m_createdItem.m_itemType = (ushort)itemRow.Type;
                p.m_createdItem.m_itemClass = (ushort)itemRow.Class;
            }
            if (changed.Count > 0)
                p.m_createdItem.m_itemId = changed[0].Id;
            c.Send(3503, p, q.m_taskId);
            return "OPEN_RANDOM_BOX " + q.m_itemId + " -> item " + row.ItemIndex + " x" + count;
        }

        // Selling pays the LEVELTABLE item-levelup price of each item's level (the gold KItemUI shows for an item).
        private string Sell(Connection c, PKT_C2HS_SELL_ITEM q)
        {
            Account a = Account;
            PKT_HS2C_SELL_ITEM p = new PKT_HS2C_SELL_ITEM();
            p.m_itemIds = new List<ulong>();
            int paid = 0;
            foreach (ulong id in q.m_itemIds)
            {
                ServerItem item = TakeItem(id);
                if (item == null)
                    continue;
                LevelRow price = Data.GetLevel(item.Origin + item.Level);
                if (price != null)
                    paid += price.ItemLevelupPrice * item.Count;
                p.m_itemIds.Add(id);
            }
            a.Gold += paid;
            SendMoney(c);
            p.m_result = (byte)PKT_HS2C_SELL_ITEM.Result.SUCCESS;
            c.Send(3507, p, q.m_taskId);
            return "SELL_ITEM " + q.m_itemIds.Count + " item(s) -> sold " + p.m_itemIds.Count + " for " + paid + " gold, gold " + a.Gold;
        }

        // Decomposing gives enchant stones (900007), one per item level.
        private string Decompose(Connection c, PKT_C2HS_DECOMPOSITION_ITEM q)
        {
            Account a = Account;
            PKT_HS2C_DECOMPOSITION_ITEM p = new PKT_HS2C_DECOMPOSITION_ITEM();
            p.m_itemIds = new List<ulong>();
            p.m_getItems = new List<W2SimpleItem>();
            int stones = 0;
            foreach (ulong id in q.m_itemIds)
            {
                ServerItem item = TakeItem(id);
                if (item == null)
                    continue;
                stones += item.Origin + item.Level;
                p.m_itemIds.Add(id);
            }
            List<ServerItem> changed = a.AddToStorage(Account.EnchantStone, stones);
            SendStorage(c, changed);
            W2SimpleItem got = changed.Count > 0 ? changed[0].ToSimple() : RewardSimple(Account.EnchantStone, stones);
            got.m_itemCount = stones;
            p.m_getItems.Add(got);
            p.m_result = (byte)(p.m_itemIds.Count > 0 ? PKT_HS2C_DECOMPOSITION_ITEM.Result.SUCCESS : PKT_HS2C_DECOMPOSITION_ITEM.Result.UNKNOWN_ERROR);
            c.Send(3509, p, q.m_taskId);
            return "DECOMPOSITION_ITEM " + q.m_itemIds.Count + " item(s) -> " + (PKT_HS2C_DECOMPOSITION_ITEM.Result)p.m_result + ", " + p.m_itemIds.Count + " decomposed for " + stones + " enchant stone(s)";
        }

        // Removes a non-equipped item from storage or the bag.
        private ServerItem TakeItem(ulong id)
        {
            Account a = Account;
            ServerItem item = a.FindStorage(id);
            if (item != null)
                a.Storage.Remove(item);
            else if ((item = a.FindBag(id)) != null)
                a.Bag.Remove(item);
            return item;
        }

        // Equip: the item leaves storage for its slot, the item that was there goes back to storage.
        private string Equip(Connection c, PKT_C2HS_EQUIP_ITEM q)
        {
            Account a = Account;
            ServerItem item = a.FindStorage(q.m_itemId);
            ItemRow row = item != null ? Data.GetItem(item.Index) : null;
            PKT_HS2C_EQUIP_ITEM p = new PKT_HS2C_EQUIP_ITEM();
            if (row == null || row.IsStack || !item.Identified)
            {
                p.m_result = (byte)PKT_HS2C_EQUIP_ITEM.Result.UNKNOWN_ERROR;
                c.Send(3511, p, q.m_taskId);
                return "EQUIP_ITEM " + q.m_itemId + " -> refused";
            }
            ServerItem before;
            a.Equipped.TryGetValue(row.Slot, out before);
            a.Storage.Remove(item);
            a.Equipped[row.Slot] = item;
            if (before != null)
            {
                a.Storage.Add(before);
                p.m_storageItem = before.ToW2Item();
            }
            p.m_result = (byte)PKT_HS2C_EQUIP_ITEM.Result.SUCCESS;
            p.m_equipItem = EquipItem(row.Slot, item);
            c.Send(3511, p, q.m_taskId);
            return "EQUIP_ITEM " + q.m_itemId + " -> " + row.Slot + (before != null ? ", " + before.Id + " back to storage" : "");
        }

        private string BagToStorage(Connection c, PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM q)
        {
            Account a = Account;
            PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM p = new PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM();
            p.m_itemIds = new List<ulong>();
            List<ServerItem> changed = new List<ServerItem>();
            if (a.Storage.Count + q.m_itemIds.Count > a.StorageSlots)
                p.m_result = (byte)PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM.Result.UNKNOWN_ERROR;
            else
            {
                foreach (ulong id in q.m_itemIds)
                {
                    ServerItem item = a.FindBag(id);
                    if (item == null)
                        continue;
                    a.Bag.Remove(item);
                    ServerItem stored = a.PutInStorage(item);
                    if (stored != null && !changed.Contains(stored))
                        changed.Add(stored);
                    p.m_itemIds.Add(id);
                }
                SendMoney(c);
                SendStorage(c, changed);
                p.m_result = (byte)PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM.Result.SUCCESS;
            }
            c.Send(3515, p, q.m_taskId);
            return "TRAVELBAG_TO_STORAGE_ITEM " + q.m_itemIds.Count + " -> moved " + p.m_itemIds.Count;
        }

        // ---- achievements, ranking, quests ----

        private List<string> AchievementTypes()
        {
            List<string> types = new List<string>();
            foreach (AchievementRow row in Data.Achievements)
                if (!types.Contains(row.Type))
                    types.Add(row.Type);
            return types;
        }

        // Achievement counts come from the account: the type's name says what it counts.
        private int AchievementCount(string type)
        {
            Account a = Account;
            if (type.Contains("BOSS")) return a.BossKills;
            if (type.Contains("KILL") || type.Contains("MONSTER")) return a.MonsterKills;
            if (type.Contains("TOWER")) return a.TowerClearFloor;
            if (type.Contains("FLOOR")) return a.TopFloor;
            if (type.Contains("LEVEL")) return a.Level;
            return 0;
        }

        private W2AchievementInfo AchievementInfo(string type)
        {
            int received;
            Account.AchievementsReceived.TryGetValue(type, out received);
            W2AchievementInfo info = new W2AchievementInfo();
            info.m_achievementType = (int)Enum.Parse(typeof(eACHIEVEMENT_TYPE), type);
            info.m_currentCount = AchievementCount(type);
            info.m_receivedCount = received;
            return info;
        }

        // The type's rows in table order: the next one not yet received pays its reward when its target count is reached.
        private string ReceiveAchievement(Connection c, PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE q)
        {
            Account a = Account;
            string type = AchievementTypes().Find(t => (int)Enum.Parse(typeof(eACHIEVEMENT_TYPE), t) == q.m_achieveType);
            PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE p = new PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE();
            p.m_result = (byte)PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE.Result.UNKNOWN_ERROR;
            string line = "refused";
            if (type != null)
            {
                int received;
                a.AchievementsReceived.TryGetValue(type, out received);
                List<AchievementRow> rows = Data.Achievements.FindAll(row => row.Type == type);
                if (received < rows.Count && AchievementCount(type) >= rows[received].TargetCount)
                {
                    AchievementRow row = rows[received];
                    a.AchievementsReceived[type] = received + 1;
                    List<ServerItem> changed = a.AddToStorage(row.RewardItemIndex, row.RewardItemCount);
                    SendMoney(c);
                    SendStorage(c, changed);
                    p.m_result = (byte)PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE.Result.SUCCESS;
                    line = "item " + row.RewardItemIndex + " x" + row.RewardItemCount;
                }
                p.m_userAchievementInfo = AchievementInfo(type);
            }
            c.Send(4004, p, q.m_taskId);
            return "RECEIVE_ACHIEVEMENT_RECOMPENSE " + (type ?? q.m_achieveType.ToString()) + " -> " + line;
        }

        // One account, so every ranking lists just the player: dungeon by top floor, tower by tower floor.
        private string Ranking(Connection c, PKT_C2HS_GET_RANKING q)
        {
            Account a = Account;
            bool tower = (eRANK_TYPE)q.m_rankType == eRANK_TYPE.RANK_TOWER;
            W2RankingInfo me = new W2RankingInfo();
            me.m_rank = 1;
            me.m_point = tower ? a.TowerClearFloor : a.TopFloor;
            me.m_accountId = a.AccountId;
            me.m_heroId = a.HeroId;
            me.m_heroicon = (int)a.HeroIndex;
            me.m_heroLevel = a.Level;
            me.m_nickName = a.Name ?? string.Empty;
            if (tower)
            {
                PKT_HS2C_RANKING_LIST_TOWER list = new PKT_HS2C_RANKING_LIST_TOWER();
                list.m_rankInfos.Add(me);
                c.Send(4502, list);
            }
            else
            {
                PKT_HS2C_RANKING_LIST_WORLD list = new PKT_HS2C_RANKING_LIST_WORLD();
                list.m_rankInfos.Add(me);
                c.Send(4501, list);
            }
            PKT_HS2C_GET_RANKING p = new PKT_HS2C_GET_RANKING();
            p.m_result = (byte)PKT_HS2C_GET_RANKING.Result.SUCCESS;
            p.m_rankType = q.m_rankType;
            p.m_playerRank = me;
            c.Send(4503, p, q.m_taskId);
            return "GET_RANKING " + (eRANK_TYPE)q.m_rankType + " -> 1 entry, point " + me.m_point;
        }

        private string RewardQuest(Connection c, PKT_C2HS_REWARD_QUEST q)
        {
            Account a = Account;
            int at = Data.Quests.FindIndex(row => row.Index == q.m_questIndex);
            PKT_HS2C_REWARD_QUEST p = new PKT_HS2C_REWARD_QUEST();
            if (at < 0 || q.m_questIndex != a.QuestIndex || a.QuestProgress < Data.Quests[at].TargetCount)
            {
                p.m_result = (byte)PKT_HS2C_REWARD_QUEST.Result.UNKNOWN_ERROR;
                c.Send(7001, p, q.m_taskId);
                return "REWARD_QUEST " + q.m_questIndex + " -> refused (quest " + a.QuestIndex + ", progress " + a.QuestProgress + ")";
            }
            QuestRow quest = Data.Quests[at];
            List<ServerItem> changed = GiveReward(quest.RewardItemIndex, quest.RewardItemCount, quest.ItemType, quest.ItemClass);
            a.QuestIndex = at + 1 < Data.Quests.Count ? Data.Quests[at + 1].Index : 0;
            a.QuestProgress = 0;
            SendMoney(c);
            SendStorage(c, changed);
            PKT_HS2C_PROGRESS_QUEST next = new PKT_HS2C_PROGRESS_QUEST();
            next.m_questIndex = a.QuestIndex;
            next.m_questprogress = 0;
            c.Send(7002, next);
            p.m_result = (byte)PKT_HS2C_REWARD_QUEST.Result.SUCCESS;
            c.Send(7001, p, q.m_taskId);
            return "REWARD_QUEST " + q.m_questIndex + " -> reward " + quest.RewardItemIndex + " x" + quest.RewardItemCount + ", next quest " + a.QuestIndex;
        }

        // ---- events, coupons, packages ----

        // One attendance event: day N gives the Nth consumable of ITEM_CONSUMABLE (in table order), one reward a day, by mail.
        private List<W2EventItem> EventItems()
        {
            List<W2EventItem> items = new List<W2EventItem>();
            for (int day = 1; day <= 7 && Data.Consumables.Count > 0; day++)
            {
                ItemRow row = Data.Consumables[(day - 1) % Data.Consumables.Count];
                W2EventItem item = new W2EventItem();
                item.m_eventId = EventId;
                item.m_dayIndex = day;
                item.m_item = RewardSimple(row.Index, 1);
                item.m_item.m_itemType = (ushort)row.Type;
                item.m_item.m_itemClass = (ushort)row.Class;
                items.Add(item);
            }
            return items;
        }

        private string EventList(Connection c, uint taskId)
        {
            PKT_HS2C_GET_EVENT_LIST events = new PKT_HS2C_GET_EVENT_LIST();
            EventInfo info = new EventInfo();
            info.m_eventId = EventId;
            info.m_title = "출석 이벤트";
            info.m_beginTime = DateTime.Today.AddDays(-7).ToString(TimeFormat);
            info.m_endTime = DateTime.Today.AddDays(30).ToString(TimeFormat);
            info.m_isEnable = 1;
            events.m_eventInfo.Add(info);
            c.Send(5001, events);
            PKT_HS2C_GET_EVENT_ITEMS items = new PKT_HS2C_GET_EVENT_ITEMS();
            items.m_eventItemList = EventItems();
            c.Send(5002, items);
            PKT_HS2C_GET_EVENT_RECOMPENSE received = new PKT_HS2C_GET_EVENT_RECOMPENSE();
            received.m_eventRecompenseList = new List<W2EventRecompenseInfo>(Account.EventRewards);
            c.Send(5003, received);
            c.Send(5004, (ref PacketWriter ar) => { }, taskId);
            return "GET_EVENT_LIST -> 1 event, " + items.m_eventItemList.Count + " day(s), " + Account.EventRewards.Count + " received";
        }

        private string EventReward(Connection c, PKT_C2HS_GET_REWARD_EVENT_ITEM q)
        {
            Account a = Account;
            List<W2EventItem> items = EventItems();
            W2EventItem item = items.Find(i => i.m_dayIndex == q.m_dayIndex);
            PKT_HS2C_GET_REWARD_EVENT_ITEM p = new PKT_HS2C_GET_REWARD_EVENT_ITEM();
            p.m_eventId = q.m_eventId;
            p.m_dayIndex = q.m_dayIndex;
            if (q.m_eventId != EventId)
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.UNKNOWN_ERROR;
            else if (a.EventRewards.Exists(e => e.m_dayIndex == q.m_dayIndex) || a.EventRewards.Exists(e => DateTime.ParseExact(e.m_recvTime, TimeFormat, CultureInfo.InvariantCulture).Date == DateTime.Today))
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DUPULICATE_RECV_ERROR;
            else if (item == null || q.m_dayIndex != a.EventRewards.Count + 1)
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DAY_INDEX_ERROR;
            else
            {
                SendItemMail(c, "출석 이벤트", (int)item.m_item.m_itemIndex, item.m_item.m_itemCount, 0, 0);
                W2EventRecompenseInfo got = new W2EventRecompenseInfo();
                got.m_eventId = EventId;
                got.m_dayIndex = q.m_dayIndex;
                got.m_recvTime = DateTime.Now.ToString(TimeFormat);
                a.EventRewards.Add(got);
                PKT_HS2C_GET_EVENT_RECOMPENSE received = new PKT_HS2C_GET_EVENT_RECOMPENSE();
                received.m_eventRecompenseList.Add(got);
                c.Send(5003, received);
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.SUCCESS;
            }
            c.Send(5006, p, q.m_tranTaskId);
            return "GET_REWARD_EVENT_ITEM day " + q.m_dayIndex + " -> " + (PKT_HS2C_GET_REWARD_EVENT_ITEM.Result)p.m_result;
        }

        // Coupon "<shop index>-<serial>": gives that SHOP row's items by mail. A serial works once (USED_CUPON),
        // and one coupon per shop row per player (PLYAER_USED_SAME_CUPON); anything else is unknown.
        private string Coupon(Connection c, PKT_C2HS_USE_CUPON q)
        {
            Account a = Account;
            string code = (q.m_cuponString ?? string.Empty).Trim();
            string[] parts = code.Split('-');
            int shopIndex;
            ShopRow row = null;
            if (parts.Length == 2 && parts[1].Length > 0 && int.TryParse(parts[0], out shopIndex))
                Data.Shop.TryGetValue(shopIndex, out row);
            PKT_HS2C_USE_CUPON p = new PKT_HS2C_USE_CUPON();
            if (row == null)
                p.m_result = (byte)PKT_HS2C_USE_CUPON.Result.UNKNOWN_ERROR;
            else if (a.UsedCoupons.Contains(code))
                p.m_result = (byte)PKT_HS2C_USE_CUPON.Result.USED_CUPON;
            else if (a.UsedCouponTypes.Contains(row.Index))
                p.m_result = (byte)PKT_HS2C_USE_CUPON.Result.PLYAER_USED_SAME_CUPON;
            else
            {
                a.UsedCoupons.Add(code);
                a.UsedCouponTypes.Add(row.Index);
                SendItemMail(c, "쿠폰 보상", row.ItemIndex, row.ItemCount, row.BonusIndex, row.BonusCount);
                p.m_result = (byte)PKT_HS2C_USE_CUPON.Result.SUCCESS;
            }
            c.Send(5008, p, q.m_tranTaskId);
            return "USE_CUPON '" + code + "' -> " + (PKT_HS2C_USE_CUPON.Result)p.m_result;
        }

        private void SendPackages(Connection c, List<ServerPackage> packages)
        {
            PKT_HS2C_PACKAGE_STATUS_INFO list = new PKT_HS2C_PACKAGE_STATUS_INFO();
            foreach (ServerPackage package in packages)
                list.m_growPackageInfos.Add(package.ToInfo());
            c.Send(5501, list);
        }

        // Package rewards (PACKAGEREWARDGROW/ADVENTUREKING/ATTENDANCE): packages 1-4 by hero level, 5-6 by top floor,
        // 7 (attendance) the next reward once a day — the conditions KPackageRewardItem shows.
        private string RewardPackage(Connection c, PKT_C2HS_REWARD_PACKAGE q)
        {
            Account a = Account;
            ServerPackage package = a.Packages.Find(pk => pk.Id == q.m_packageId && pk.Index == q.m_packageIndex);
            PackageRewardRow row = Data.PackageRewards.Find(rw => rw.PackageIndex == q.m_packageIndex && rw.Index == q.m_rewardIndex);
            PKT_HS2C_REWARD_PACKAGE p = new PKT_HS2C_REWARD_PACKAGE();
            if (package == null)
                p.m_result = (byte)PKT_HS2C_REWARD_PACKAGE.Result.UNKNOWN_PACKAGE;
            else if (row == null || row.Index <= package.ReceivedIndex || (package.Index == 7 && row.Index != package.ReceivedIndex + 1))
                p.m_result = (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_RECV_INDEX;
            else if ((package.Index <= 4 && a.Level < row.Condition1) || (package.Index >= 5 && package.Index <= 6 && a.TopFloor < row.Condition1)
                || (package.Index == 7 && package.LastReceived.Date >= DateTime.Today))
                p.m_result = (byte)PKT_HS2C_REWARD_PACKAGE.Result.INVALID_CONDITION_DAY;
            else
            {
                List<ServerItem> changed = new List<ServerItem>();
                for (int i = 0; i < row.ItemIndexs.Count; i++)
                    changed.AddRange(a.AddToStorage(row.ItemIndexs[i], row.ItemCounts[i]));
                package.ReceivedIndex = row.Index;
                package.LastReceived = DateTime.Now;
                SendMoney(c);
                SendStorage(c, changed);
                SendPackages(c, new List<ServerPackage> { package });
                p.m_result = (byte)PKT_HS2C_REWARD_PACKAGE.Result.SUCCESS;
            }
            c.Send(5505, p, q.m_taskId);
            return "REWARD_PACKAGE " + q.m_packageIndex + " reward " + q.m_rewardIndex + " -> " + (PKT_HS2C_REWARD_PACKAGE.Result)p.m_result;
        }

        // ---- common replies ----

        private void SendMoney(Connection c)
        {
            PKT_HS2C_CURRENT_MONEY money = new PKT_HS2C_CURRENT_MONEY();
            money.m_cash = Account.Diamonds;
            money.m_gold = Account.Gold;
            c.Send(3016, money);
        }

        // Storage entries as the client lists them: single items (W2Item) and stacks (count 0 = gone).
        private void SendStorage(Connection c, List<ServerItem> items)
        {
            PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS nonStack = new PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS();
            nonStack.m_storageItems = new List<W2Item>();
            PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS stack = new PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS();
            stack.m_storageItems = new List<W2SimpleItem>();
            foreach (ServerItem item in items)
            {
                if (item.Stack)
                    stack.m_storageItems.Add(item.ToSimple());
                else
                    nonStack.m_storageItems.Add(item.ToW2Item());
            }
            if (nonStack.m_storageItems.Count > 0 || items == Account.Storage)
                c.Send(1008, nonStack);
            if (stack.m_storageItems.Count > 0 || items == Account.Storage)
                c.Send(1010, stack);
        }

        // The whole travel bag; an unidentified item shows index 0.
        private void SendBag(Connection c)
        {
            PKT_HS2C_GET_MY_TRAVELBAG_ITEMS bag = new PKT_HS2C_GET_MY_TRAVELBAG_ITEMS();
            bag.m_storageItems = new List<W2SimpleItem>();
            foreach (ServerItem item in Account.Bag)
            {
                W2SimpleItem simple = item.ToSimple();
                if (!item.Identified)
                    simple.m_itemIndex = 0;
                bag.m_storageItems.Add(simple);
            }
            c.Send(1012, bag);
        }

        private static W2EquipItem EquipItem(eITEM_SLOT slot, ServerItem item)
        {
            W2EquipItem equip = new W2EquipItem();
            equip.m_item = item.ToW2Item();
            equip.m_slotIndex = (int)slot + 1;
            return equip;
        }

        private static W2HeroEnchantInfo EnchantInfo(eITEM_CATEGORY category, long level)
        {
            W2HeroEnchantInfo info = new W2HeroEnchantInfo();
            info.m_enchantSlot = (ushort)category;
            info.m_enchantLevel = level;
            return info;
        }
    }
}
