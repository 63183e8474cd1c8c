// Stand-in for the game's front/host server: the host server's answers to every request the client sends.
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        private const ulong EventId = 1;

        private string Answer(Connection c, ushort protocol, PacketReader r)
        {
            Account a = Account;
            switch (protocol)
            {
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
                case 2520: return CheckBill(c, new PKT_C2HS_CHECK_BILL(ref r));
                case 3000:
                {
                    PKT_C2HS_ENTER_WORLD q = new PKT_C2HS_ENTER_WORLD(ref r);
                    a.CurrentFloor = q.m_floorId;
                    c.Send(3010, DropItemCount(q.m_floorId));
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
                    if (q.m_isClear)
                        SendProgress(c);
                    PKT_HS2C_LEAVE_TOWER p = new PKT_HS2C_LEAVE_TOWER();
                    p.m_result = (byte)PKT_HS2C_LEAVE_TOWER.Result.SUCCESS;
                    p.m_clearFloorId = (ushort)a.TowerClearFloor;
                    c.Send(3007, p, q.m_taskId);
                    return "LEAVE_TOWER floor " + q.m_floorId + (q.m_isClear ? " cleared" : " failed") + " -> tower floor " + a.TowerClearFloor;
                }
                case 3008: return RewardTower(c, new PKT_C2HS_REWARD_CHALLENGE_TOWER(ref r));
                case 3011: return EndFloor(c, new PKT_C2HS_END_FLOOR(ref r));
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
                    W2MercenaryInfo pet = a.Mercenaries.Find(m => m.m_mercenaryId == q.m_mercenaryID);
                    p.m_result = (byte)(pet == null ? PKT_HS2C_EQUIP_MERCENARY.Result.UNKNOWN_ERROR : PKT_HS2C_EQUIP_MERCENARY.Result.SUCCESS);
                    if (pet != null)
                    {
                        pet.m_equipSlot = q.m_equipSlot;
                        // the reply only says SUCCESS (EquipMercenaryTask reads nothing else): the new slot comes as a list first
                        c.Send(1005, new PKT_HS2C_GET_MERCENARY_LIST { m_mercenaryList = a.Mercenaries });
                    }
                    c.Send(6501, p, q.m_taskId);
                    return "EQUIP_MERCENARY " + q.m_mercenaryID + " slot " + q.m_equipSlot + " -> " + (PKT_HS2C_EQUIP_MERCENARY.Result)p.m_result;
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

            c.Send(1005, new PKT_HS2C_GET_MERCENARY_LIST { m_mercenaryList = a.Mercenaries });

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
                    a.PutInStorage(item, changed);
                }
                a.Mercenaries.AddRange(mail.Mercenaries);
                a.Mails.Remove(mail);
                SendMoney(c);
                SendStorage(c, changed);
                c.Send(1005, new PKT_HS2C_GET_MERCENARY_LIST { m_mercenaryList = mail.Mercenaries }, q.m_taskId);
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
            PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pets = new PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST();
            foreach (ServerMail mail in mails)
            {
                list.m_mailList.Add(mail.ToMailInfo());
                foreach (ServerItem item in mail.Items)
                    items.m_itemList.Add(MailItem(mail, item));
                foreach (W2MercenaryInfo pet in mail.Mercenaries)
                    pets.m_mercenaryList.Add(MailMercenary(mail, pet));
            }
            c.Send(1501, list);
            c.Send(1502, items);
            c.Send(1503, pets);
        }

        private static W2MailMercenary MailMercenary(ServerMail mail, W2MercenaryInfo pet)
        {
            W2MailMercenary mailPet = new W2MailMercenary();
            mailPet.m_mailId = mail.Id;
            mailPet.m_mailItemId = pet.m_mercenaryId;
            mailPet.m_unitIndex = pet.m_unitIndex;
            return mailPet;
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
