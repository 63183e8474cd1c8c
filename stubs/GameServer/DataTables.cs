// Stand-in for the game's front/host server: the client's data tables (Resources/data/<TABLE>.bytes) read in KDataManager's layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServerStandIn
{
    // One row of ITEM_WEAPON / ITEM_ARMOR / ITEM_ACCESSORY / ITEM_CONSUMABLE.
    public class ItemRow
    {
        public int Index;
        public eITEM_CATEGORY Category;
        public eITEM_TYPE Type;
        public eITEM_SLOT Slot;
        public eITEM_CLASS Class;
        public int MaxStackCount;
        public int RequireLevel;
        public int PvariationMin;
        public int PvariationMax;
        public int OptionCount;                                 // random options of a LEGEND or SET item (KItemData.m_optionCount)
        public List<int> FixedOptions = new List<int>();        // OPTION indexes every LEGEND or SET item has (KItemData.m_options)

        public bool IsStack { get { return Category == eITEM_CATEGORY.CONSUMABLE || MaxStackCount > 1; } }
    }

    public class LevelRow
    {
        public int Level;
        public int ItemLevelupPrice;    // refine price of an item of this level (KItemUI shows it as the item's gold)
        public int PerfArmor;
        public int PerfAccessory;
        public int PerfWeapon;
        public int EnchantGold;         // mastery enchant price at this enchant level
        public int EnchantStone;
        public long Exp;                // total exp that ends this level
    }

    public class OptionRow { public int Index; public eOPTION_TYPE Type; public float[] Min = new float[2], Max = new float[2]; public bool[] PossibleClass = new bool[8]; }
    public class ChampRow { public int Index; public int Str, Vit, Dex, Int; public int WeaponIndex; public int InventorySlotCount; }
    public class RandomBoxRow { public int ItemIndex; public float Min, Max; public int[] Counts = new int[6]; }
    public class TowerRow { public int Floor; public eITEM_TYPE ItemType; public eITEM_CLASS ItemClass; public int ItemIndex; public int ItemCount; }
    public class AchievementRow { public string Type; public int TargetCount; public int RewardItemIndex; public int RewardItemCount; }
    public class QuestRow { public int Index; public string Type; public int TargetCount; public eITEM_TYPE ItemType; public eITEM_CLASS ItemClass; public int RewardItemIndex; public int RewardItemCount; }
    public class GambleRow { public int Index; public int SlotType; public int PriceType; public int Price; }
    public class ShopRow { public int Index; public int ItemIndex, ItemCount, BonusIndex, BonusCount, PackageIndex, BuyPossibleCount, PriceType, Price; public string ProductId; }
    public class SlotShopRow { public int Index; public int AfterCount, PriceType, Price; }
    public class PackageRow { public int Index; public int Selling, GroupId, HeroLevelMin, HeroLevelMax, FloorMin, FloorMax, PriceType, Price, BonusIndex, BonusCount; public string ProductId; }
    public class PackageRewardRow { public int Index; public int PackageIndex; public int Condition1; public List<int> ItemIndexs = new List<int>(); public List<int> ItemCounts = new List<int>(); }

    public class DataTables
    {
        public Dictionary<int, ItemRow> Items = new Dictionary<int, ItemRow>();
        public List<ItemRow> Equipments = new List<ItemRow>();
        public List<ItemRow> Consumables = new List<ItemRow>();
        public Dictionary<int, LevelRow> Levels = new Dictionary<int, LevelRow>();
        public Dictionary<int, ChampRow> Champs = new Dictionary<int, ChampRow>();
        public List<RandomBoxRow> RandomBoxes = new List<RandomBoxRow>();
        public Dictionary<int, TowerRow> Tower = new Dictionary<int, TowerRow>();
        public List<AchievementRow> Achievements = new List<AchievementRow>();
        public List<QuestRow> Quests = new List<QuestRow>();
        public List<GambleRow> Gambles = new List<GambleRow>();
        public SortedDictionary<int, ShopRow> Shop = new SortedDictionary<int, ShopRow>();
        public Dictionary<int, SlotShopRow> SlotShop = new Dictionary<int, SlotShopRow>();
        public SortedDictionary<int, PackageRow> Packages = new SortedDictionary<int, PackageRow>();
        public List<PackageRewardRow> PackageRewards = new List<PackageRewardRow>();
        public Dictionary<int, int> FloorMonsters = new Dictionary<int, int>();   // MAP: floor -> monsters and bosses on it
        public List<int> DropItems = new List<int>();                               // ITEM_DROP indexes
        public List<OptionRow> OptionRows = new List<OptionRow>();                  // OPTION rows in table order whose type has a KOption_<type> class

        private byte[] m_bytes;
        private int m_offset;

        public DataTables(string folder)
        {
            Load(folder, "LEVELTABLE", () =>
            {
                LevelRow row = new LevelRow();
                row.Level = Int();
                Int(); Int(); Int();
                row.ItemLevelupPrice = Int();
                Int(); Float(); Int();
                row.PerfArmor = Int();
                row.PerfAccessory = Int();
                row.PerfWeapon = Int();
                Float(); Float(); Int();
                row.EnchantGold = Int();
                row.EnchantStone = Int();
                Int(); Int(); Int();
                row.Exp = Long();
                Int();
                Levels[row.Level] = row;
            });
            Load(folder, "UNIT_CHAMP", () =>
            {
                ChampRow row = new ChampRow();
                row.Index = Int(); Str(); Str(); Float();
                row.Str = Int(); row.Vit = Int(); row.Dex = Int(); row.Int = Int();
                row.WeaponIndex = Int();
                row.InventorySlotCount = Int();
                Float(); Float(); Float(); Float();
                Champs[row.Index] = row;
            });
            Load(folder, "OPTION", () =>
            {
                OptionRow row = new OptionRow();
                row.Index = Int();
                row.Type = Parse<eOPTION_TYPE>(Str());
                Str(); Int(); Short();
                row.Min[0] = Float(); row.Max[0] = Float(); row.Min[1] = Float(); row.Max[1] = Float();
                for (int i = 0; i < 8; i++)
                    row.PossibleClass[i] = Short() == 1;
                if (typeof(KOption).Assembly.GetType("KOption_" + row.Type) != null)     // KOptionGenerator makes no option of other types
                    OptionRows.Add(row);
            });
            Load(folder, "ITEM_WEAPON", () =>
            {
                ItemRow row = EquipmentHead(eITEM_CATEGORY.WEAPON);
                row.MaxStackCount = Int(); row.RequireLevel = Int();
                Float();
                row.PvariationMin = Int(); row.PvariationMax = Int();
                Float(); Float(); Int(); Float(); Float();
                Options(row);
                AddItem(row);
            });
            Load(folder, "ITEM_ARMOR", () =>
            {
                ItemRow row = EquipmentHead(eITEM_CATEGORY.WEAR);
                int maxStack = Int();
                Int();
                row.MaxStackCount = maxStack; row.RequireLevel = Int();
                Float();
                row.PvariationMin = Int(); row.PvariationMax = Int();
                Options(row);
                AddItem(row);
            });
            Load(folder, "ITEM_ACCESSORY", () =>
            {
                ItemRow row = EquipmentHead(eITEM_CATEGORY.ACCESSORY);
                row.MaxStackCount = Int(); row.RequireLevel = Int();
                Float();
                row.PvariationMin = Int(); row.PvariationMax = Int();
                Options(row);
                AddItem(row);
            });
            Load(folder, "ITEM_CONSUMABLE", () =>
            {
                ItemRow row = new ItemRow();
                row.Category = eITEM_CATEGORY.CONSUMABLE;
                row.Index = Int(); Str();
                row.Type = Parse<eITEM_TYPE>(Str());
                row.Class = Parse<eITEM_CLASS>(Str());
                Str(); Str(); Str();
                row.MaxStackCount = Int(); Int(); row.RequireLevel = Int();
                Options(row);
                AddItem(row);
            });
            Load(folder, "ITEM_RANDOMBOX", () =>
            {
                RandomBoxRow row = new RandomBoxRow();
                Int(); Str(); Str();
                row.ItemIndex = Int(); row.Min = Float(); row.Max = Float();
                for (int i = 0; i < 6; i++)
                    row.Counts[i] = Int();
                RandomBoxes.Add(row);
            });
            Load(folder, "CHALLENGETOWER", () =>
            {
                TowerRow row = new TowerRow();
                row.Floor = Int();
                row.ItemType = Parse<eITEM_TYPE>(Str());
                row.ItemClass = Parse<eITEM_CLASS>(Str());
                row.ItemIndex = Int(); row.ItemCount = Int();
                for (int i = 0; i < 8; i++)
                    Int();
                Tower[row.Floor] = row;
            });
            Load(folder, "ACHIEVEMENT", () =>
            {
                AchievementRow row = new AchievementRow();
                Int(); row.Type = Str(); Str();
                row.TargetCount = Int(); row.RewardItemIndex = Int(); row.RewardItemCount = Int(); Int();
                Achievements.Add(row);
            });
            Load(folder, "QUEST", () =>
            {
                QuestRow row = new QuestRow();
                row.Index = Int(); row.Type = Str(); Str();
                row.TargetCount = Int();
                row.ItemType = Parse<eITEM_TYPE>(Str());
                row.ItemClass = Parse<eITEM_CLASS>(Str());
                row.RewardItemIndex = Int(); row.RewardItemCount = Int(); Int();
                Quests.Add(row);
            });
            Load(folder, "SHOPRANDOMITEM", () =>
            {
                GambleRow row = new GambleRow();
                row.Index = Int(); Str(); Str();
                row.SlotType = Int(); row.PriceType = Int(); row.Price = Int();
                Gambles.Add(row);
            });
            Load(folder, "SHOP", () =>
            {
                ShopRow row = new ShopRow();
                row.Index = Int(); Str(); Str(); Str();
                row.ItemIndex = Int(); row.ItemCount = Int(); row.BonusIndex = Int(); row.BonusCount = Int();
                row.PackageIndex = Int(); row.BuyPossibleCount = Int(); row.PriceType = Int(); row.Price = Int();
                row.ProductId = Str();
                Shop[row.Index] = row;
            });
            Load(folder, "INVENTORYSLOTSHOP", () =>
            {
                SlotShopRow row = new SlotShopRow();
                row.Index = Int(); Str();
                Int(); Int(); row.AfterCount = Int(); row.PriceType = Int(); row.Price = Int();
                SlotShop[row.Index] = row;
            });
            Load(folder, "MAP", () =>
            {
                int floor = Int();
                FloorMonsters[floor] = Int() + Int();
                for (int i = 0; i < 7; i++)
                    Int();
            });
            Load(folder, "ITEM_DROP", () =>
            {
                DropItems.Add(Int()); Str(); Str(); Str(); Str(); Int();
            });
            Load(folder, "SHOPPACKAGE", () =>
            {
                PackageRow row = new PackageRow();
                row.Index = Int(); Str(); Str(); Str();
                row.Selling = Int(); row.GroupId = Int();
                row.HeroLevelMin = Int(); row.HeroLevelMax = Int(); row.FloorMin = Int(); row.FloorMax = Int();
                row.PriceType = Int(); row.Price = Int(); row.BonusIndex = Int(); row.BonusCount = Int();
                row.ProductId = Str();
                Packages[row.Index] = row;
            });
            foreach (string table in new string[] { "PACKAGEREWARDGROW", "PACKAGEADVENTUREKING", "PACKAGEATTENDANCE" })
            {
                Load(folder, table, () =>
                {
                    PackageRewardRow row = new PackageRewardRow();
                    row.Index = Int(); row.PackageIndex = Int(); row.Condition1 = Int(); Int();
                    for (int i = 0; i < 4; i++)
                    {
                        int itemIndex = Int();
                        int itemCount = Int();
                        if (itemIndex != 0)
                        {
                            row.ItemIndexs.Add(itemIndex);
                            row.ItemCounts.Add(itemCount);
                        }
                    }
                    PackageRewards.Add(row);
                });
            }
        }

        public ItemRow GetItem(int index) { return Items.GetValueOrDefault(index); }
        public LevelRow GetLevel(int level) { return Levels.GetValueOrDefault(level); }
        public OptionRow GetOption(int index) { return OptionRows.Find(o => o.Index == index); }

        // The level a hero with this total exp has: KChampionInfo.AddExp levels up when GetExp(level) <= total exp.
        public int LevelOfExp(long exp)
        {
            int level = 1;
            LevelRow row;
            while (Levels.TryGetValue(level, out row) && row.Exp > 0 && row.Exp <= exp)
                level++;
            return level;
        }

        private ItemRow EquipmentHead(eITEM_CATEGORY category)
        {
            ItemRow row = new ItemRow();
            row.Category = category;
            row.Index = Int(); Str();
            row.Type = Parse<eITEM_TYPE>(Str());
            row.Slot = Parse<eITEM_SLOT>(Str());
            row.Class = Parse<eITEM_CLASS>(Str());
            Str(); Str();
            if (category != eITEM_CATEGORY.WEAR)
                Int();  // dropFloor (ITEM_ARMOR has maxStackCount first)
            return row;
        }

        private void Options(ItemRow row)
        {
            row.OptionCount = Short();
            for (int i = 0; i < 6; i++)
            {
                int option = Int();
                if (option != 0)
                    row.FixedOptions.Add(option);
            }
            Int();
        }

        private void AddItem(ItemRow row)
        {
            if (Items.ContainsKey(row.Index))
                return;
            Items.Add(row.Index, row);
            if (row.Category == eITEM_CATEGORY.CONSUMABLE)
                Consumables.Add(row);
            else
                Equipments.Add(row);
        }

        // int16 row count, then per row 2 skipped bytes and the fields (a BOM at the start is skipped, the hash trailer ignored).
        private void Load(string folder, string table, Action readRow)
        {
            string path = Path.Combine(folder, table + ".bytes");
            if (!File.Exists(path))
                return;
            m_bytes = File.ReadAllBytes(path);
            m_offset = 0;
            if (m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF)
                m_offset = 3;
            short count = Short();
            for (int i = 0; i < count; i++)
            {
                m_offset += 2;
                readRow();
            }
        }

        private short Short() { short v = BitConverter.ToInt16(m_bytes, m_offset); m_offset += 2; return v; }
        private int Int() { int v = BitConverter.ToInt32(m_bytes, m_offset); m_offset += 4; return v; }
        private long Long() { long v = BitConverter.ToInt64(m_bytes, m_offset); m_offset += 8; return v; }
        private float Float() { float v = BitConverter.ToSingle(m_bytes, m_offset); m_offset += 4; return v; }

        private string Str()
        {
            short length = Short();
            if (length <= 0)
                return string.Empty;
            string v = Encoding.UTF8.GetString(m_bytes, m_offset, length);
            m_offset += length;
            return v;
        }

        private static T Parse<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }
}
