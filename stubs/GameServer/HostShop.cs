// Stand-in for the game's front/host server: host answers for the shop, real-money bills, events, coupons and packages.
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
            ShopRow row = Data.Shop.GetValueOrDefault(q.m_shopIdx);
            PKT_HS2C_BUY_SHOP_ITEM p = new PKT_HS2C_BUY_SHOP_ITEM();
            string line = row == null ? "no such item" : NotForGameMoney(c, row.PriceType, row.ProductId);
            if (line != null)
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_ITEM.Result.UNKNOWN_ERROR;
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
            PackageRow row = Data.Packages.GetValueOrDefault(q.m_shopPackageIdx);
            PKT_HS2C_BUY_SHOP_PACKAGE_ITEM p = new PKT_HS2C_BUY_SHOP_PACKAGE_ITEM();
            string line = row == null ? "no such package" : NotForGameMoney(c, row.PriceType, row.ProductId);
            if (line != null)
                p.m_result = (byte)PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.UNKNOWN_ERROR;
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

        // Storage or bag slots (INVENTORYSLOTSHOP: price, and the slot count after buying; the bag rows are 1001 on,
        // as KInventoryWindow asks for them).
        private string BuySlot(Connection c, PKT_C2HS_BUY_SHOP_SLOT q)
        {
            Account a = Account;
            SlotShopRow row = Data.SlotShop.GetValueOrDefault(q.m_shopIdx);
            PKT_HS2C_BUY_SHOP_SLOT p = new PKT_HS2C_BUY_SHOP_SLOT();
            bool bought = row != null && a.Pay(row.PriceType, row.Price);
            if (bought)
            {
                if (row.Index >= 1001)
                    a.BagSlots = row.AfterCount;
                else
                    a.StorageSlots = row.AfterCount;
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
            ShopRow row = Data.Shop.GetValueOrDefault(q.m_shopIdx);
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

        // A random item of the gamble row's kind from the item tables (SHOPRANDOMITEM slot type 1 weapon, 2 armour, 3 accessory).
        private string Gamble(Connection c, PKT_C2HS_GAMBLE_ITEM q)
        {
            Account a = Account;
            GambleRow row = Data.Gambles.Find(g => g.Index == q.m_gambleIndex);
            PKT_HS2C_GAMBLE_ITEM p = new PKT_HS2C_GAMBLE_ITEM();
            string line;
            List<ItemRow> rows = Data.Equipments.FindAll(i => row != null && (int)i.Category + 1 == row.SlotType);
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

        // A price not taken here (null for gold and diamonds): real money opens a bill (CREATE_BILL) that sends the client
        // to its store, whose answer comes back as CHECK_BILL; anything else (ads) is refused.
        private string NotForGameMoney(Connection c, int priceType, string productId)
        {
            if ((ePRICE_TYPE)priceType == ePRICE_TYPE.GOLD || (ePRICE_TYPE)priceType == ePRICE_TYPE.DIAMOND)
                return null;
            if ((ePRICE_TYPE)priceType != ePRICE_TYPE.CASH)
                return "refused (" + (ePRICE_TYPE)priceType + " is not sold here)";
            PKT_HS2C_CREATE_BILL bill = new PKT_HS2C_CREATE_BILL();
            bill.m_transactionId = Account.NewId();
            bill.m_productId = productId;
            c.Send(2519, bill);
            return "CREATE_BILL " + bill.m_transactionId + " '" + bill.m_productId + "' (paid in the store)";
        }

        // Real-money purchases: this stand-in has no store behind it, so every bill fails.
        private string CheckBill(Connection c, PKT_C2HS_CHECK_BILL q)
        {
            ShopRow row = Data.Shop.GetValueOrDefault(q.m_shopIdx);
            PKT_HS2C_CHECK_BILL p = new PKT_HS2C_CHECK_BILL();
            p.m_result = (byte)PKT_HS2C_CHECK_BILL.Result.UNKNOWN_ERROR;
            p.m_productId = row != null ? row.ProductId : string.Empty;
            c.Send(2522, p, q.m_taskId);
            return "CHECK_BILL '" + p.m_productId + "' -> UNKNOWN_ERROR (no real-money store)";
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
            info.m_beginTime = DateTime.Today.AddDays(-7).ToString(Account.TimeFormat);
            info.m_endTime = DateTime.Today.AddDays(30).ToString(Account.TimeFormat);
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
            else if (a.EventRewards.Exists(e => e.m_dayIndex == q.m_dayIndex || DateTime.ParseExact(e.m_recvTime, Account.TimeFormat, CultureInfo.InvariantCulture).Date == DateTime.Today))
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DUPULICATE_RECV_ERROR;
            else if (item == null || q.m_dayIndex != a.EventRewards.Count + 1)
                p.m_result = (byte)PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DAY_INDEX_ERROR;
            else
            {
                SendItemMail(c, "출석 이벤트", (int)item.m_item.m_itemIndex, item.m_item.m_itemCount, 0, 0);
                W2EventRecompenseInfo got = new W2EventRecompenseInfo();
                got.m_eventId = EventId;
                got.m_dayIndex = q.m_dayIndex;
                got.m_recvTime = DateTime.Now.ToString(Account.TimeFormat);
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
    }
}
