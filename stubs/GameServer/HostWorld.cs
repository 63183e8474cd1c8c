// Stand-in for the game's front/host server: host answers for floors, the challenge tower, mastery enchant and refine.
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace GameServerStandIn
{
    public partial class GameServer
    {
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
                c.Send(3010, DropItemCount(q.m_floorId));
                p.m_result = (byte)PKT_HS2C_WARP_ENTER_WORLD.Result.SUCCESS;
            }
            else
                p.m_result = (byte)PKT_HS2C_WARP_ENTER_WORLD.Result.NEED_WARP_STONE;
            c.Send(3003, p, q.m_taskId);
            return "WARP_ENTER_WORLD floor " + q.m_floorId + " -> " + (PKT_HS2C_WARP_ENTER_WORLD.Result)p.m_result;
        }

        // The monsters of a floor in spawn order (KGameManager.PopMonsterInfo): grade and the ITEM_DROP items each drops.
        // MAP gives the count (floors without a row: 25 and a boss, as KDataManager.GetMapData); one in ten is SPECIAL,
        // one in four drops an item, the last one (the boss on a boss floor) drops three.
        private PKT_HS2C_DROP_ITEM_COUNT DropItemCount(int floor)
        {
            int count;
            if (!Data.FloorMonsters.TryGetValue(floor, out count))
                count = 26;
            PKT_HS2C_DROP_ITEM_COUNT p = new PKT_HS2C_DROP_ITEM_COUNT();
            for (int i = 0; i < count; i++)
            {
                W2MonsterInfo info = new W2MonsterInfo();
                info.m_monsterType = (byte)(m_random.Next(10) == 0 ? eUNIT_GRADE.SPECIAL : eUNIT_GRADE.NORMAL);
                int drops = i == count - 1 ? 3 : m_random.Next(4) == 0 ? 1 : 0;
                for (int d = 0; d < drops && Data.DropItems.Count > 0; d++)
                {
                    W2MonsterDropItem drop = new W2MonsterDropItem();
                    drop.m_itemIndex = (uint)Data.DropItems[m_random.Next(Data.DropItems.Count)];
                    drop.m_itemClass = (ushort)(m_random.Next(5) == 0 ? eITEM_CLASS.RARE : eITEM_CLASS.NORMAL);
                    drop.m_itemCount = 1;
                    info.m_dropItems.Add(drop);
                }
                p.m_dropItemInfo.Add(info);
            }
            return p;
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

            SendMoney(c);   // the client keeps the items it picked up in its bag: no bag list here (it would add them twice)
            c.Send(3010, DropItemCount(q.m_floorId + 1));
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
            a.CurrentFloor = 0;
            AddExp(q.m_getCurrentFloorExp);
            a.Gold += q.m_getGold;
            AddKills(q.m_monsterKillInfo);
            List<ServerItem> arriving = new List<ServerItem>();
            if (q.m_returnType != (byte)PKT_C2HS_RETURN_LOBBY.Result.PLAYER_DIE)
            {
                arriving.AddRange(a.Bag);   // after a death the travel bag stays: the client asked for nothing to be stored
                a.Bag.Clear();
            }
            foreach (W2SimpleItem drop in q.m_dropItems)
            {
                ServerItem item = DropItem(drop, q.m_floorId);
                if (item != null)
                    arriving.Add(item);
            }
            foreach (ServerItem item in arriving)
                a.PutInStorage(item, changed);

            SendMoney(c);
            SendStorage(c, changed);
            SendBag(c);                     // the client emptied its bag: it takes back what the travel bag holds
            SendProgress(c);
            p.m_result = (byte)PKT_HS2C_RETURN_LOBBY.Result.SUCCESS;
            p.m_currentExp = a.Exp;
            c.Send(3015, p, q.m_taskId);
            return "RETURN_LOBBY type " + q.m_returnType + " floor " + q.m_floorId + " -> " + arriving.Count + " item(s) to storage, bag " + a.Bag.Count + ", level " + a.Level + ", gold " + a.Gold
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
                a.QuestProgress = Math.Min(quest.TargetCount, a.QuestProgress + (quest.Type.Contains("BOSS") ? kills.m_bossMonsterKill : kills.m_monsterKill));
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
            TowerRow row = Data.Tower.GetValueOrDefault(q.m_floorId);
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
                a.RollOptions(item);
                a.Storage.Add(item);
                changed.Add(item);
            }
            return changed;
        }

        // An item of the tables as a reward shows it: its row's type and class (a consumable where there is no row).
        private W2SimpleItem RewardSimple(int index, int count)
        {
            ItemRow row = Data.GetItem(index);
            W2SimpleItem simple = new W2SimpleItem();
            simple.m_itemIndex = (uint)index;
            simple.m_itemCount = count;
            simple.m_itemType = (ushort)(row != null ? row.Type : eITEM_TYPE.CONSUMABLE);
            simple.m_itemClass = (ushort)(row != null ? row.Class : eITEM_CLASS.NORMAL);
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
    }
}
