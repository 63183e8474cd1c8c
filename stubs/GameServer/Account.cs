// Stand-in for the game's front/host server: the one account it keeps in memory for a run.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace GameServerStandIn
{
    // An item the account owns: in storage, in the travel bag, equipped or in a mail.
    public class ServerItem
    {
        public ulong Id;
        public int Index;           // item table index (an unidentified item keeps the index it will show once identified)
        public eITEM_TYPE Type;
        public eITEM_CLASS Class;
        public int Count = 1;
        public int Origin = 1;      // W2Item.m_itemOrigen: level the item came with
        public int Level;           // W2Item.m_itemLevel: times refined
        public int Performance;
        public int Performance2;
        public bool Identified = true;
        public bool Stack;
        public List<ItemOption> Options = new List<ItemOption>();

        public W2SimpleItem ToSimple()
        {
            W2SimpleItem simple = new W2SimpleItem();
            simple.m_itemId = Id;
            simple.m_itemClass = (ushort)Class;
            simple.m_itemType = (ushort)Type;
            simple.m_itemIndex = (uint)Index;
            simple.m_itemCount = Count;
            return simple;
        }

        public W2Item ToW2Item()
        {
            W2Item item = new W2Item();
            item.m_itemBase = ToSimple();
            item.m_itemPerformance = Performance;
            item.m_itemPerformance2 = Performance2;
            item.m_itemOrigen = Origin;
            item.m_itemLevel = Level;
            item.m_isIdentifyed = Identified ? 1 : 0;
            if (Identified)     // an unidentified item's options are not known yet
                item.m_options = new List<ItemOption>(Options);
            return item;
        }
    }

    public class ServerMail
    {
        public ulong Id;
        public string Title;
        public string Sender;
        public string LimitTime;
        public List<ServerItem> Items = new List<ServerItem>();
        public List<W2MercenaryInfo> Mercenaries = new List<W2MercenaryInfo>();

        public MailInfo ToMailInfo()
        {
            MailInfo info = new MailInfo();
            info.m_mailId = Id;
            info.m_title = Title;
            info.m_sender = Sender;
            info.m_limiteTime = LimitTime;
            return info;
        }
    }

    public class ServerPackage
    {
        public ulong Id;
        public int Index;
        public int ReceivedIndex;
        public DateTime LastReceived;

        public W2PackageInfo ToInfo()
        {
            W2PackageInfo info = new W2PackageInfo();
            info.m_packageID = Id;
            info.m_packageIndex = Index;
            info.m_receivedIndex = ReceivedIndex;
            info.m_lastRecvTime = LastReceived.ToString(Account.TimeFormat);
            return info;
        }
    }

    public class Account
    {
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        public const int DiamondItem = 900001;
        public const int GoldItem = 900002;
        public const int PortalStone = 900003;
        public const int HpPotion = 900004;
        public const int IdentifyScroll = 900005;
        public const int MpPotion = 900006;
        public const int EnchantStone = 900007;
        public const int WarpStone = 900008;
        public const int RandomBox = 8;     // an unidentified item of index 8 opens as a random box (KCharacterWindow)
        public const int Pet = 501;         // UNIT_PET: the cat

        public ulong AccountId = 10001;
        public ulong HeroId = 1;
        public string Name;                 // null until INIT_NEW_VI: USER_LOGIN then answers NEW_VI
        public uint HeroIndex = 1;
        public int Level = 1;
        public long Exp;
        public int Gold = 10000;
        public int Diamonds = 100;
        public int StorageSlots = 24;     // one warehouse page (DEFINE.WAREHOUSE_SLOT_MAX_COUNT); INVENTORYSLOTSHOP sells more
        public int BagSlots = 12;
        public HeroStatus Status = new HeroStatus();
        public int PortalFloor;           // the floor the town portal leads back to (0: none yet)
        public int CurrentFloor;          // the floor being played (0: in town)
        public int TopFloor;
        public int TowerClearFloor;
        public int TowerRewardFloor;
        public string ChatChannel = string.Empty;
        public string GameToken = string.Empty;
        public int OtpKey;

        public List<ServerItem> Storage = new List<ServerItem>();
        public List<ServerItem> Bag = new List<ServerItem>();
        public Dictionary<eITEM_SLOT, ServerItem> Equipped = new Dictionary<eITEM_SLOT, ServerItem>();
        public List<ServerMail> Mails = new List<ServerMail>();
        public List<W2MercenaryInfo> Mercenaries = new List<W2MercenaryInfo>();     // pets (m_equipSlot 0: not equipped)
        public Dictionary<eITEM_CATEGORY, long> EnchantLevels = new Dictionary<eITEM_CATEGORY, long>();
        public int QuestIndex;
        public int QuestProgress;
        public int MonsterKills;
        public int BossKills;
        public Dictionary<string, int> AchievementsReceived = new Dictionary<string, int>();   // type -> target count of the last claimed tier
        public List<ServerPackage> Packages = new List<ServerPackage>();
        public List<W2EventRecompenseInfo> EventRewards = new List<W2EventRecompenseInfo>();
        public HashSet<string> UsedCoupons = new HashSet<string>();
        public HashSet<int> UsedCouponTypes = new HashSet<int>();

        private ulong m_nextId = 1000;
        private DataTables m_data;
        private Random m_random;

        // The account a new player gets: hero 1 with its weapon, potions, portal and warp stones, identify scrolls,
        // an unidentified item, a random box, a spare weapon and armour, one mail with an item and a pet, the attendance package.
        public Account(DataTables data, Random random)
        {
            m_data = data;
            m_random = random;

            ChampRow champ;
            if (data.Champs.TryGetValue((int)HeroIndex, out champ))
            {
                Status.m_str = champ.Str;
                Status.m_vit = champ.Vit;
                Status.m_dex = champ.Dex;
                Status.m_int = champ.Int;
                if (champ.InventorySlotCount > 0)
                    BagSlots = champ.InventorySlotCount;
                ItemRow weapon = data.GetItem(champ.WeaponIndex);
                if (weapon != null)
                    Equipped[weapon.Slot] = NewItem(weapon, 1);
            }
            EnchantLevels[eITEM_CATEGORY.WEAPON] = 1;
            EnchantLevels[eITEM_CATEGORY.WEAR] = 1;
            EnchantLevels[eITEM_CATEGORY.ACCESSORY] = 1;

            AddToStorage(HpPotion, 20);
            AddToStorage(MpPotion, 20);
            AddToStorage(PortalStone, 10);
            AddToStorage(IdentifyScroll, 5);
            AddToStorage(WarpStone, 3);
            AddToStorage(EnchantStone, 10);

            foreach (eITEM_TYPE type in new eITEM_TYPE[] { eITEM_TYPE.WEAPON, eITEM_TYPE.ARMOR })
            {
                ItemRow spare = RandomEquipment(type, null, 1);
                if (spare != null)
                    Storage.Add(NewItem(spare, 1));
            }
            ItemRow hidden = RandomEquipment(null, null, 1);
            if (hidden != null)
            {
                ServerItem unidentified = NewItem(hidden, 1);
                unidentified.Identified = false;
                Storage.Add(unidentified);
            }
            Storage.Add(NewBox());

            ServerMail welcome = NewMail("환영합니다", "운영자");
            AddToMail(welcome, HpPotion, 5);
            welcome.Mercenaries.Add(NewMercenary(Pet));
            Mails.Add(welcome);

            if (data.Quests.Count > 0)
                QuestIndex = data.Quests[0].Index;

            if (data.PackageRewards.Exists(r => r.PackageIndex == 7))
            {
                ServerPackage attendance = new ServerPackage();   // package 7 is the daily attendance (KPackageRewardItem)
                attendance.Id = NewId();
                attendance.Index = 7;
                attendance.LastReceived = DateTime.Now.AddDays(-1);
                Packages.Add(attendance);
            }
        }

        public ulong NewId()
        {
            return m_nextId++;
        }

        // An item of a table row; equipment gets its performance from the LEVELTABLE row of its level (weapon, armour or
        // accessory column) and a variation roll between the row's PvariationMin and PvariationMax percent.
        public ServerItem NewItem(ItemRow row, int count)
        {
            ServerItem item = new ServerItem();
            item.Id = NewId();
            item.Index = row.Index;
            item.Type = row.Type;
            item.Class = row.Class;
            item.Count = count;
            item.Stack = row.IsStack;
            item.Origin = Math.Max(1, row.RequireLevel);
            if (!item.Stack)
            {
                item.Performance2 = m_random.Next(row.PvariationMin, Math.Max(row.PvariationMin, row.PvariationMax) + 1);
                UpdatePerformance(item);
                RollOptions(item);
            }
            return item;
        }

        // Options as KItemGenerator.GenerateItem gives them by the item's class: NORMAL none; RARE two groups of 1..3
        // (OPTION_MIN_COUNT..OPTION_MAX_COUNT) random options; LEGEND and SET the row's fixed options and OptionCount random
        // ones. A random option (GetRandomOption) is of a type not on the item yet whose first OPTION row allows the item's
        // type (possibleClass), one row of that type; each value is ceil(a random float between the row's min and max).
        public void RollOptions(ServerItem item)
        {
            item.Options.Clear();
            ItemRow row = m_data.GetItem(item.Index);
            if (row == null || row.IsStack)
                return;
            int randomCount = 0;
            if (item.Class == eITEM_CLASS.RARE)
                randomCount = m_random.Next(1, 4) + m_random.Next(1, 4);
            else if (item.Class == eITEM_CLASS.LEGEND || item.Class == eITEM_CLASS.SET)
            {
                foreach (int index in row.FixedOptions)
                {
                    OptionRow fixedOption = m_data.GetOption(index);
                    if (fixedOption != null)
                        item.Options.Add(RollOption(fixedOption));
                }
                randomCount = row.OptionCount;
            }
            List<eOPTION_TYPE> types = new List<eOPTION_TYPE>();
            foreach (OptionRow option in m_data.OptionRows)
                if (option == m_data.OptionRows.Find(o => o.Type == option.Type) && option.PossibleClass[(int)item.Type])
                    types.Add(option.Type);
            foreach (ItemOption mine in item.Options)
                types.Remove(m_data.GetOption((int)mine.m_optionIndex).Type);
            for (int i = 0; i < randomCount && types.Count > 0; i++)
            {
                eOPTION_TYPE type = types[m_random.Next(types.Count)];
                types.Remove(type);
                List<OptionRow> rows = m_data.OptionRows.FindAll(o => o.Type == type);
                item.Options.Add(RollOption(rows[m_random.Next(rows.Count)]));
            }
        }

        private ItemOption RollOption(OptionRow row)
        {
            ItemOption option = new ItemOption();
            option.m_optionIndex = (uint)row.Index;
            option.m_optionValue = (int)Math.Ceiling(row.Min[0] + (row.Max[0] - row.Min[0]) * m_random.NextDouble());
            option.m_optionValue2 = (int)Math.Ceiling(row.Min[1] + (row.Max[1] - row.Min[1]) * m_random.NextDouble());
            return option;
        }

        public void UpdatePerformance(ServerItem item)
        {
            ItemRow row = m_data.GetItem(item.Index);
            LevelRow level = m_data.GetLevel(item.Origin + item.Level);
            if (row == null || level == null)
                return;
            int basis = row.Category == eITEM_CATEGORY.WEAPON ? level.PerfWeapon : row.Category == eITEM_CATEGORY.WEAR ? level.PerfArmor : level.PerfAccessory;
            item.Performance = basis * item.Performance2 / 100;     // variation roll = percent of the level's value
        }

        // The random box (ITEM_CONSUMABLE row 8, max stack 1): an unidentified consumable, one entry per box.
        public ServerItem NewBox()
        {
            ServerItem box = NewUnlisted(RandomBox, 1);
            box.Identified = false;
            return box;
        }

        // A plain consumable of an index, made without its table row (the random box; diamonds or gold missing from the tables).
        private ServerItem NewUnlisted(int index, int count)
        {
            ServerItem item = new ServerItem();
            item.Id = NewId();
            item.Index = index;
            item.Type = eITEM_TYPE.CONSUMABLE;
            item.Class = eITEM_CLASS.NORMAL;
            item.Count = count;
            return item;
        }

        // A random equipment row of a type and class (either may be null = any) for a level; falls back to any class.
        public ItemRow RandomEquipment(eITEM_TYPE? type, eITEM_CLASS? itemClass, int level)
        {
            List<ItemRow> rows = m_data.Equipments.FindAll(r => (type == null || r.Type == type) && (itemClass == null || r.Class == itemClass) && r.RequireLevel <= level);
            if (rows.Count == 0)
                rows = m_data.Equipments.FindAll(r => type == null || r.Type == type);
            if (rows.Count == 0)
                return null;
            return rows[m_random.Next(rows.Count)];
        }

        public ServerItem FindStorage(ulong id) { return Storage.Find(i => i.Id == id); }
        public ServerItem FindBag(ulong id) { return Bag.Find(i => i.Id == id); }
        public ServerItem FindStack(int index) { return Storage.Find(i => i.Stack && i.Index == index); }
        public ServerMail FindMail(ulong id) { return Mails.Find(m => m.Id == id); }

        public int CountOf(int index)
        {
            ServerItem stack = FindStack(index);
            return stack == null ? 0 : stack.Count;
        }

        // Adds items of a table row to storage; returns the storage entries that changed.
        public List<ServerItem> AddToStorage(int index, int count)
        {
            List<ServerItem> changed = new List<ServerItem>();
            foreach (ServerItem item in NewItems(index, count))
                PutInStorage(item, changed);
            return changed;
        }

        // Puts an item into storage (diamond and gold items become money, a stacked one joins its stack); the storage entry goes to changed.
        public void PutInStorage(ServerItem item, List<ServerItem> changed)
        {
            if (item.Index == DiamondItem) { Diamonds += item.Count; return; }
            if (item.Index == GoldItem) { Gold += item.Count; return; }
            ServerItem stack = item.Stack ? FindStack(item.Index) : null;
            if (stack != null)
                stack.Count += item.Count;
            else
                Storage.Add(stack = item);
            if (!changed.Contains(stack))
                changed.Add(stack);
        }

        // Takes count of a stacked item from storage; false when there are too few.
        public bool TakeFromStack(int index, int count, out ServerItem stack)
        {
            stack = FindStack(index);
            if (stack == null || stack.Count < count)
                return false;
            stack.Count -= count;
            if (stack.Count == 0)
                Storage.Remove(stack);
            return true;
        }

        public ServerMail NewMail(string title, string sender)
        {
            ServerMail mail = new ServerMail();
            mail.Id = NewId();
            mail.Title = title;
            mail.Sender = sender;
            mail.LimitTime = DateTime.Now.AddDays(30).ToString(TimeFormat);
            return mail;
        }

        public W2MercenaryInfo NewMercenary(int unitIndex)
        {
            W2MercenaryInfo mercenary = new W2MercenaryInfo();
            mercenary.m_mercenaryId = NewId();
            mercenary.m_unitIndex = (uint)unitIndex;
            mercenary.m_nickName = string.Empty;
            mercenary.m_level = 1;
            return mercenary;
        }

        public void AddToMail(ServerMail mail, int index, int count)
        {
            mail.Items.AddRange(NewItems(index, count));
        }

        // New items of a table row (or random boxes, or a diamond/gold item); unknown indices and empty counts give none.
        private List<ServerItem> NewItems(int index, int count)
        {
            List<ServerItem> items = new List<ServerItem>();
            ItemRow row = m_data.GetItem(index);
            if (count <= 0)
                return items;
            if (index == RandomBox || (row != null && !row.IsStack))
            {
                for (int i = 0; i < count; i++)
                    items.Add(index == RandomBox ? NewBox() : NewItem(row, 1));
            }
            else if (row != null)
                items.Add(NewItem(row, count));
            else if (index == DiamondItem || index == GoldItem)
            {
                ServerItem money = NewUnlisted(index, count);
                money.Stack = true;
                items.Add(money);
            }
            return items;
        }

        public bool Pay(int priceType, int price)
        {
            switch ((ePRICE_TYPE)priceType)
            {
                case ePRICE_TYPE.GOLD:
                    if (Gold < price) return false;
                    Gold -= price;
                    return true;
                case ePRICE_TYPE.DIAMOND:
                    if (Diamonds < price) return false;
                    Diamonds -= price;
                    return true;
            }
            return false;   // real money (CASH) and ads are not paid this way
        }

        public long EnchantLevel(eITEM_CATEGORY category)
        {
            long level;
            return EnchantLevels.TryGetValue(category, out level) ? level : 1;
        }
    }
}
