// Stand-in for the game's front/host server: host answers for item actions, achievements, ranking and quests.
using System;
using System.Collections.Generic;
using System.Linq;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace GameServerStandIn
{
    public partial class GameServer
    {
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
                a.RollOptions(item);    // identification reveals the item's options: rolled now, by its class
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
            p.m_result = (byte)PKT_HS2C_OPEN_RANDOM_BOX.Result.SUCCESS;
            p.m_createdItem = RewardSimple(row.ItemIndex, count);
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
            foreach (ServerItem item in TakeItems(q.m_itemIds, p.m_itemIds))
            {
                LevelRow price = Data.GetLevel(item.Origin + item.Level);
                if (price != null)
                    paid += price.ItemLevelupPrice * item.Count;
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
            foreach (ServerItem item in TakeItems(q.m_itemIds, p.m_itemIds))
                stones += item.Origin + item.Level;
            List<ServerItem> changed = a.AddToStorage(Account.EnchantStone, stones);
            SendStorage(c, changed);
            W2SimpleItem got = changed.Count > 0 ? changed[0].ToSimple() : RewardSimple(Account.EnchantStone, stones);
            got.m_itemCount = stones;
            p.m_getItems.Add(got);
            p.m_result = (byte)(p.m_itemIds.Count > 0 ? PKT_HS2C_DECOMPOSITION_ITEM.Result.SUCCESS : PKT_HS2C_DECOMPOSITION_ITEM.Result.UNKNOWN_ERROR);
            c.Send(3509, p, q.m_taskId);
            return "DECOMPOSITION_ITEM " + q.m_itemIds.Count + " item(s) -> " + (PKT_HS2C_DECOMPOSITION_ITEM.Result)p.m_result + ", " + p.m_itemIds.Count + " decomposed for " + stones + " enchant stone(s)";
        }

        // Removes the non-equipped items of these ids from storage or the bag; the ids found go to taken.
        private List<ServerItem> TakeItems(List<ulong> ids, List<ulong> taken)
        {
            Account a = Account;
            List<ServerItem> items = new List<ServerItem>();
            foreach (ulong id in ids)
            {
                ServerItem item = a.FindStorage(id) ?? a.FindBag(id);
                if (item == null)
                    continue;
                if (!a.Storage.Remove(item))
                    a.Bag.Remove(item);
                items.Add(item);
                taken.Add(id);
            }
            return items;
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
                    a.PutInStorage(item, changed);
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
            return Data.Achievements.Select(row => row.Type).Distinct().ToList();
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

        // The type's first row above the received target count (as KDataManager.GetAchievementData) pays its reward when its target count is reached.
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
                AchievementRow row = Data.Achievements.Find(r => r.Type == type && r.TargetCount > received);
                if (row != null && AchievementCount(type) >= row.TargetCount)
                {
                    a.AchievementsReceived[type] = row.TargetCount;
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
        // With no floor yet the player is unranked (rank 0) and the list is empty.
        private string Ranking(Connection c, PKT_C2HS_GET_RANKING q)
        {
            Account a = Account;
            bool tower = (eRANK_TYPE)q.m_rankType == eRANK_TYPE.RANK_TOWER;
            W2RankingInfo me = new W2RankingInfo();
            me.m_point = tower ? a.TowerClearFloor : a.TopFloor;
            me.m_rank = me.m_point == 0 ? 0 : 1;
            me.m_accountId = a.AccountId;
            me.m_heroId = a.HeroId;
            me.m_heroicon = (int)a.HeroIndex;
            me.m_heroLevel = a.Level;
            me.m_nickName = a.Name ?? string.Empty;
            if (tower)
            {
                PKT_HS2C_RANKING_LIST_TOWER list = new PKT_HS2C_RANKING_LIST_TOWER();
                if (me.m_rank != 0) list.m_rankInfos.Add(me);
                c.Send(4502, list);
            }
            else
            {
                PKT_HS2C_RANKING_LIST_WORLD list = new PKT_HS2C_RANKING_LIST_WORLD();
                if (me.m_rank != 0) list.m_rankInfos.Add(me);
                c.Send(4501, list);
            }
            PKT_HS2C_GET_RANKING p = new PKT_HS2C_GET_RANKING();
            p.m_result = (byte)PKT_HS2C_GET_RANKING.Result.SUCCESS;
            p.m_rankType = q.m_rankType;
            p.m_playerRank = me;
            c.Send(4503, p, q.m_taskId);
            return "GET_RANKING " + (eRANK_TYPE)q.m_rankType + " -> rank " + me.m_rank + ", point " + me.m_point;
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
    }
}
