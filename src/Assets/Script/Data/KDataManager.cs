/*
 * Loads the game's binary data tables from Resources into in-memory dictionaries and lists, then
 * answers lookups and random picks against them. Load runs one coroutine per table in a fixed
 * order, and each goes through LoadAssetWithLoopCallback, which reads a record count and calls a
 * per-table DoLoop callback once per record. All callbacks share the m_currentByteArray buffer and
 * the m_offset cursor, so each must consume exactly the bytes of its record, in column order.
 * Files that start with the three-byte marker also carry a key and a trailing digest, checked with
 * an HMACMD5 built from the first such file. The Get and random methods read only from the tables
 * filled here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// 데이터의 오픈, 저장, 형변환 등의 기능을 가진 클래스
/// </summary>
public class KDataManager : KMonoSingletonGeneratable<KDataManager>
{
    /// <summary>
    /// Level to price, filled from LEVELTABLE records by DoLoopLevelTable and read by
    /// GetPriceItemGlow.
    /// </summary>
    private Dictionary<int, int> m_itemLevelupPriceTable = new Dictionary<int, int>();
    /// <summary>
    /// Per-level KPerformanceData, filled from the same LEVELTABLE record as the enchant and enemy
    /// ability data.
    /// </summary>
    private Dictionary<int, KPerformanceData> m_performanceTable = new Dictionary<int, KPerformanceData>();
    /// <summary>
    /// Every option keyed by its index alone, across all option types; m_optionDatas holds the same
    /// objects grouped by type.
    /// </summary>
    public Dictionary<int, KOptionData> m_options = new Dictionary<int, KOptionData>();
    /// <summary>
    /// Keyed by m_level from ITEM_ENCHANT records; a repeated level makes Dictionary.Add throw
    /// during loading.
    /// </summary>
    private Dictionary<int, KItemEnchant> m_itemEnchantTable = new Dictionary<int, KItemEnchant>();
    /// <summary>
    /// Weapon, armor and accessory items of class RARE, grouped by item type; GetRandomItemData
    /// draws its RARE picks from these lists.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_itemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();
    /// <summary>
    /// Same grouping as m_itemTable, for items of class LEGEND.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_legendItemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();
    /// <summary>
    /// Same grouping as m_itemTable, for items of class SET.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_setItemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();

    //quest data
    private Dictionary<eACHIEVEMENT_TYPE, List<KAchievement>> m_achievementTable = new Dictionary<eACHIEVEMENT_TYPE, List<KAchievement>>();
    /// <summary>
    /// Quests in file order; GetQuestData scans it linearly and returns the first index match.
    /// </summary>
    private List<KQuest> m_questTable = new List<KQuest>();
    /// <summary>
    /// The first achievement read for each achievement type, in the order the types first appear in
    /// the ACHIEVEMENT file.
    /// </summary>
    public List<KAchievement> m_baseAchievement = new List<KAchievement>();

    //package data
    public Dictionary<int, List<KPackageRewardData>> m_packageRewardTable = new Dictionary<int, List<KPackageRewardData>>();
    /// <summary>
    /// Help pages grouped by the index column of each HELP record, kept in file order.
    /// </summary>
    public Dictionary<int, List<KHelpData>> m_helpTable = new Dictionary<int, List<KHelpData>>();

    /// <summary>
    /// These tables start null and are created by their DoLoop callback when the first record of
    /// their file is read, so their getters depend on Load having read that file.
    /// </summary>
    private Dictionary<int, KEnchantData> m_enchantDatas;
    private Dictionary<int, KEnemyAbilityByLevel> m_enemyAbilitys;
    private Dictionary<int, KChampData> m_champDatas;
    public Dictionary<int, KUnitData> m_monDatas;
    private Dictionary<int, KPetData> m_petDatas;
    private Dictionary<int, KBalanceMonData> m_balanceMonDatas;
    private Dictionary<int, List<KUnitGroupData>> m_unitGroupDatas;
    private Dictionary<int, KUnitData> m_mercenaryDatas;
    public Dictionary<int, KBuffData> m_buffDatas;
    /// <summary>
    /// Option type to a dictionary of that type's options keyed by option index.
    /// </summary>
    public Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>> m_optionDatas;
    public List<KDropItemData> m_dropItemDatas;
    private Dictionary<int, KItemData> m_itemDatas;
    /// <summary>
    /// Consumables are kept apart from m_itemAll, so the no-argument random item pick never returns
    /// one.
    /// </summary>
    private List<KItemData> m_consumableItemDatas;
    /// <summary>
    /// Every weapon, armor and accessory item that passed the duplicate check; GetRandomItemData()
    /// with no arguments picks from here.
    /// </summary>
    private List<KItemData> m_itemAll;
    private List<KItemRandomBoxData> m_itemRandomTable;
    private Dictionary<int, KItemSetData> m_itemSetDatas;
    /// <summary>
    /// Action index to the animation file names listed for it, in file order.
    /// </summary>
    private Dictionary<int, List<string>> m_animationDatas;
    private Dictionary<int, Int64> m_expDatas;
    private Dictionary<int, int> m_enemyExpTable;
    private Dictionary<int, KMapData> m_mapDatas;
    private Dictionary<int, KTowerData> m_towerDatas;
    private List<string> m_tips;
    private Dictionary<int, string> m_kickcodes;
    public List<KGambleData> m_gambleDatas;
    public List<string> m_slangIdTable;
    public List<string> m_slangChatTable;
    public Dictionary<int, KShopData> m_shopDatas;
    public Dictionary<int, KSlotShopData> m_slotShopDatas;
    public Dictionary<int, KPackageData> m_packageTable;
    

    /// <summary>
    /// Resources path pattern; the table name fills {0}, so the LEVELTABLE table loads from
    /// data/LEVELTABLE.
    /// </summary>
    private const string PATH_DATA = "data/{0}";

    /// <summary>
    /// Built once from the key in the first marked file and reused to hash every later marked file.
    /// </summary>
    HMACMD5 m_HMACMD5;
    /// <summary>
    /// Key length read together with that first key; later marked files step over their key by this
    /// same length.
    /// </summary>
    int m_keyBytesLength;

    /// <summary>
    /// Read cursor into m_currentByteArray, shared by every AtOffset reader and DoLoop callback;
    /// LoadTextAsset resets it to 0 for each file.
    /// </summary>
    int m_offset;
    byte[] m_currentByteArray;
    /// <summary>
    /// Three-byte prefix that IsExistBOM tests for; its presence switches on the digest check in
    /// LoadAssetWithLoopCallback.
    /// </summary>
    public static readonly byte[] m_bombomShakeItShakeIt = { 0xEF, 0xBB, 0xBF };

    /// <summary>
    /// Name of the table being read, shown in the mismatch message from BytesToStr.
    /// </summary>
    public string m_currentFilename;

    /// <summary>
    /// Set only after every table has been read; Load returns at once when it is true.
    /// </summary>
    bool m_isLoaded;

    /// <summary>
    /// Reads every table in sequence, each coroutine finishing before the next starts because each
    /// one is yielded. The order matters: ITEM_WEAPON, ITEM_ARMOR and ITEM_ACCESSORY create
    /// m_itemDatas, which DoLoopItemConsumable adds to without creating it. The first marked file
    /// read also supplies the HMAC key used for the rest. PACKAGEREWARDGROW, PACKAGEADVENTUREKING
    /// and PACKAGEATTENDANCE share one callback and merge into m_packageRewardTable.
    /// </summary>
    public IEnumerator Load()
    {
        if (m_isLoaded)
            yield break;

        yield return StartCoroutine(LoadAssetWithLoopCallback("LEVELTABLE"                          , DoLoopLevelTable  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_CHAMP"                          , DoLoopUnitChamp   ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_MON"                            , DoLoopUnitMon     ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_PET"                            , DoLoopPet     ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_MERCENARY"                      , DoLoopUnitMercenary));
        yield return StartCoroutine(LoadAssetWithLoopCallback("MON_GROUP"                           , DoLoopUnitGroup   ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("BALANCE_MON"                         , DoLoopBalanceMon  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("OPTION"                              , DoLoopOption  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_DROP"                           , DoLoopDropItem  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ENCHANT"                        , DoLoopItemEnchant  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_WEAPON"                         , DoLoopItemWeapon  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ARMOR"                          , DoLoopItemArmor  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ACCESSORY"                      , DoLoopItemAccesory  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_CONSUMABLE"                     , DoLoopItemConsumable  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_RANDOMBOX"                      , DoLoopItemRandomBox  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_SET"                            , DoLoopItemSet  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ANI_CHAMP"                           , DoLoopAnimation  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("CHALLENGETOWER"                      , DoLoopTower  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("MAP"                                 , DoLoopMap  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("TIP"                                 , DoLoopTip  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SLANG_ID"                            , DoLoopSlangId  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SLANG_CHAT"                          , DoLoopSlangChat  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("KICKCODE"                            , DoLoopKickcode  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ACHIEVEMENT"                         , DoLoopAchievement  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("QUEST"                               , DoLoopQuest  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOPRANDOMITEM"                      , DoLoopGamble  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("BUFF"                                , DoLoopBuff  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOP"                                , DoLoopShop  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("INVENTORYSLOTSHOP"                   , DoLoopSlotShop  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOPPACKAGE"                         , DoLoopPackage  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEREWARDGROW"                   , DoLoopPackageReward  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEADVENTUREKING"                , DoLoopPackageReward  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEATTENDANCE"                   , DoLoopPackageReward  ));
        yield return StartCoroutine(LoadAssetWithLoopCallback("HELP"                                , DoLoopHelp  ));

        m_isLoaded = true;
        yield return null;
    }

    // Define Get, Set Function Here..

    #region Get Set

    public void GetAnimationDatas(int index, out List<string> fileNames)
    {
        // fileNames comes back null when the action index has no animation rows.
        m_animationDatas.TryGetValue(index, out fileNames);
    }

    /// <summary>
    /// Returns null for an unknown index; the other dictionary getters in this region follow the
    /// same TryGetValue pattern.
    /// </summary>
    public KChampData GetChampData(int index)
    {
        KChampData data = null;

        m_champDatas.TryGetValue(index, out data);

        return data;
    }

    public KUnitData GetMonData(int index)
    {
        KUnitData data = null;
        m_monDatas.TryGetValue(index, out data);
        return data;
    }

    public KPetData GetPetData(int index)
    {
        KPetData data = null;
        m_petDatas.TryGetValue(index, out data);
        return data;
    }


    /// <summary>
    /// Wraps any positive group index onto keys 1..Count: with 4 groups, 6 gives 6 % 4 = 2, and 8
    /// gives 0, which becomes 4. The wrap fits a MON_GROUP file whose group indexes run 1 through
    /// Count. A negative groupIndex leaves a negative remainder, which finds nothing unless such a
    /// key was loaded.
    /// </summary>
    public List<KUnitGroupData> GetUnitGroupDatas(int groupIndex)
    {
        int rev = groupIndex % m_unitGroupDatas.Count;
        if (rev == 0)
        {
            rev = m_unitGroupDatas.Count;
        }
        List<KUnitGroupData> datas = null;
        m_unitGroupDatas.TryGetValue(rev, out datas);

        return datas;
    }

    /// <summary>
    /// Grades are blocks of 50 levels: level 149 gives 149 / 50 = 2 in integer division, so levels
    /// 100 to 149 all share grade 2's data.
    /// </summary>
    public KBalanceMonData GetBalanceMonDataByLevel(int level)
    {
        int gradeIndex = Mathf.FloorToInt(level / 50);
        KBalanceMonData balanceData = null;
        m_balanceMonDatas.TryGetValue(gradeIndex, out balanceData);
        return balanceData;
    }

    public KUnitData GetMercenaryData(int index)
    {
        KUnitData data = null;
        m_mercenaryDatas.TryGetValue(index, out data);
        return data;
    }

    public KOptionData GetOptionData(int index)
    {
        KOptionData data = null;
        m_options.TryGetValue(index, out data);
        return data;
    }
    
    public KItemSetData GetItemSetData(int index)
    {
        KItemSetData data = null;
        m_itemSetDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Linear scan in file order that returns the first entry with a matching m_index.
    /// </summary>
    public KDropItemData GetDropItemDataByIndex(int index)
    {
        for (int i = 0; i < m_dropItemDatas.Count; i++)
        {
            KDropItemData data = m_dropItemDatas[i];
            if (data.m_index == index)
                return data;
        }

        return null;
    }

    /// <summary>
    /// Returns the first drop entry of the given type in file order, or null.
    /// </summary>
    public KDropItemData GetDropItemDataByType(eITEM_TYPE type)
    {
        for (int i = 0; i < m_dropItemDatas.Count; i++)
        {
            KDropItemData data = m_dropItemDatas[i];
            if (data.m_type == type)
                return data;
        }

        return null;
    }

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes its upper bound. With 5 entries the
    /// pick is 0 to 4, or 0 to 3 when exceptConsumable removes the last loaded entry from the
    /// range.
    /// </summary>
    public KDropItemData GetRandomDropItemData(bool exceptConsumable = false)
    {
        int count = 0;
        if (exceptConsumable)
        {
            count = m_dropItemDatas.Count-1;
        }
        else
        {
            count = m_dropItemDatas.Count;
        }

        int rev = UnityEngine.Random.Range(0, count);
        return m_dropItemDatas[rev];
    }

    /// <summary>
    /// Rolls an integer from 0 to 99 and takes the first box row, in file order, whose m_min..m_max
    /// range contains it, inclusive at both ends. With rows 0–49 and 50–99, a roll of 72 picks the
    /// second row. The item comes from GetItemData, and the count is a random entry of the row's
    /// m_counts. When no row matches, both ref arguments keep the values the caller passed in.
    /// </summary>
    public void GetRandomBoxItemData(ref KItemData itemData,ref int count)
    {
        int max = UnityEngine.Random.Range(0, 100);
        for(int i = 0; i < m_itemRandomTable.Count; i++)
        {
            KItemRandomBoxData randomBox = m_itemRandomTable[i];
            if(randomBox.m_min <= max && randomBox.m_max >= max)
            {
                int randomCount = UnityEngine.Random.Range(0,randomBox.m_counts.Length);
                itemData = GetItemData(randomBox.m_itemIndex);
                count = randomBox.m_counts[randomCount];
     
                return;
            }
        }
    }

    /// <summary>
    /// Collects the items of the requested type and class whose m_requireLevel is at most level,
    /// and picks one uniformly. A class other than RARE, LEGEND or SET, or a type with no list for
    /// that class, gives null.
    /// </summary>
    public KItemData GetRandomItemData(eITEM_CLASS itemClass, eITEM_TYPE itemType, int level)
    {
        List<KItemData> dataGroup = null;
        List<KItemData> availableData = new List<KItemData>();

        int rev = level;

        switch (itemClass)
        {
            case eITEM_CLASS.RARE:
                {
                    // The three cases differ only in which class table they search.
                    if (m_itemTable.TryGetValue(itemType, out dataGroup))
                    {
                        for (int i = 0; i < dataGroup.Count; i++)
                        {
                            if (rev >= dataGroup[i].m_requireLevel)
                                availableData.Add(dataGroup[i]);
                        }

                        int idx = UnityEngine.Random.Range(0, availableData.Count);
                        return availableData[idx];
                    }
                }

                break;

            case eITEM_CLASS.LEGEND:
                {
                    if (m_legendItemTable.TryGetValue(itemType, out dataGroup))
                    {
                        for (int i = 0; i < dataGroup.Count; i++)
                        {
                            if (rev >= dataGroup[i].m_requireLevel)
                                availableData.Add(dataGroup[i]);
                        }

                        int idx = UnityEngine.Random.Range(0, availableData.Count);
                        return availableData[idx];
                    }
                }
                break;

            case eITEM_CLASS.SET:
                {
                    if (m_setItemTable.TryGetValue(itemType, out dataGroup))
                    {
                        for (int i = 0; i < dataGroup.Count; i++)
                        {
                            if (rev >= dataGroup[i].m_requireLevel)
                                availableData.Add(dataGroup[i]);
                        }

                        int idx = UnityEngine.Random.Range(0, availableData.Count);
                        return availableData[idx];
                    }
                }
                break;
        }


        return null;
    }
    /// <summary>
    /// Keyed by enchant level as read from ITEM_ENCHANT.
    /// </summary>
    public KItemEnchant GetItemEnchantData(int level)
    {
        KItemEnchant data = null;
        m_itemEnchantTable.TryGetValue(level, out data);
        return data;
    }

    public KItemData GetItemData(int index)
    {
        KItemData data = null;
        m_itemDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Uses the item's own image when index names a loaded item; otherwise it uses the image of the
    /// first drop entry of the given type.
    /// </summary>
    public string GetItemImageName(int index, eITEM_TYPE type)
    {
        KItemData data = GetItemData(index);
        if (data != null)
        {
            return data.m_image;
        }
        else
        {
            KDropItemData dropData = GetDropItemDataByType(type);
            return dropData.m_imageName;

        }
    }

    /// <summary>
    /// Searches only consumables, linearly, returning the first index match.
    /// </summary>
    public KItemData GetConsumableItemData(int index)
    {
        for (int i = 0; i < m_consumableItemDatas.Count; i++)
        {
            KItemData data = m_consumableItemDatas[i];
            if (index == data.m_index)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Picks from m_itemAll, so consumables are never chosen.
    /// </summary>
    public int GetRandomItemIndex()
    {
        KItemData data = GetRandomItemData();
        return data.m_index;
    }

    public KItemData GetRandomItemData()
    {
        int idx = UnityEngine.Random.Range(0, m_itemAll.Count);
        return m_itemAll[idx];
    }

    /// <summary>
    /// An unknown level yields the int default, 0.
    /// </summary>
    public int GetEnemyExp(int level)
    {
        int data = 0;
        m_enemyExpTable.TryGetValue(level, out data);
        return data;
    }
    
    /// <summary>
    /// An unknown level yields 0.
    /// </summary>
    public Int64 GetExp(int level)
    {
        Int64 data = 0;
        m_expDatas.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// Picks one loaded tip uniformly at random.
    /// </summary>
    public string GetTip()
    {
        int tip = UnityEngine.Random.Range(0,m_tips.Count);

        return m_tips[tip];
    }

    /// <summary>
    /// True when any slang entry occurs anywhere inside the nickname as an ordinal substring.
    /// </summary>
    public bool IsSlangID(string nick)
    {
        for (int i = 0; i < m_slangIdTable.Count; i++)
        {
            if (nick.Contains(m_slangIdTable[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same substring test as IsSlangID, against the chat slang list.
    /// </summary>
    public bool IsSlangChat(string chat)
    {
        for (int i = 0; i < m_slangChatTable.Count; i++)
        {
            if (chat.Contains(m_slangChatTable[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null for an unknown index.
    /// </summary>
    public string GetKickcode(int index)
    {
        string kickCode;

        m_kickcodes.TryGetValue(index, out kickCode);

        return kickCode;
    }

    public KQuest GetQuestData(int index)
    {
        for (int i = 0; i < m_questTable.Count; i++)
        {
            KQuest data = m_questTable[i];

            if (data.m_index == index)
                return data;
        }

        return null;
    }

    /// <summary>
    /// Walks the type's achievements in file order and returns the first whose target count is
    /// above receiveCount. With targets 10, 50 and 100, a receiveCount of 50 yields the 100 entry.
    /// Returns null when the type is unknown or every target is already reached.
    /// </summary>
    public KAchievement GetAchievementData(eACHIEVEMENT_TYPE type, int receiveCount)
    {
        List<KAchievement> achievements;

        if (m_achievementTable.TryGetValue(type, out achievements))
        {
            for (int i = 0; i < achievements.Count; i++)
            {
                KAchievement data = achievements[i];

                if (data.m_tagetCount > receiveCount)
                    return data;
            }
        }

        return null;
    }

    public KTowerData GetTowerData(int floor)
    {
        KTowerData data = null;
        
        m_towerDatas.TryGetValue(floor, out data);

        return data;
    }

    /// <summary>
    /// Floors from the MAP table are returned as read. Any other floor gets a generated map that is
    /// stored in m_mapDatas, so its random group choice stays fixed for later calls.
    /// </summary>
    public KMapData GetMapData(int floor)
    {
        KMapData data = null;

        m_mapDatas.TryGetValue(floor, out data);

        if (data == null)
        {
            data = new KMapData();
            data.m_floor = floor;
            // Generated maps always use a count of 25.
            data.m_count = 25;
            data.m_monsterIndexs = new List<int>();

            // Every 25 floors share a monster group. Floor 30 gives CeilToInt(1.2) = 2, which
            // GetUnitGroupDatas then wraps into the loaded range.
            int group = Mathf.CeilToInt(floor / 25f);
            List<KUnitGroupData> groupDatas = GetUnitGroupDatas(group);

            // One of the rows loaded under that group index is chosen at random.
            int subIndex = UnityEngine.Random.Range(0, groupDatas.Count);

            KUnitGroupData unitGroupData = groupDatas[subIndex];
            for (int i = 0; i < unitGroupData.m_unitIndexs.Count; i++)
            {
                data.m_monsterIndexs.Add(unitGroupData.m_unitIndexs[i]);
            }
      
            //5의 배수일때 보스 잡기
            if (floor % 5 == 0)
            {
                data.m_bossCount = 1;
                data.m_bossIndexs = new List<int>();

                // floor is a multiple of 5 here, so the integer division is exact. Floor 30 gives
                // 6, 6 % 5 = 1, and boss index 900001. Floor 25 gives 5, whose remainder 0 wraps
                // to 5, giving 900005.
                int bossGropIndex = Mathf.CeilToInt(floor / 5);

                int sub = bossGropIndex % 5;
                if(sub == 0)
                {
                    sub = 5;
                }

                int bossIndex = 900000 + sub;

                data.m_bossIndexs.Add(bossIndex);
            }

            // Caching here means each generated floor is built only once.
            m_mapDatas.Add(floor, data);
        }

        return data;
    }

    public KBuffData GetBuffData(int index)
    {
        KBuffData buffData;

        m_buffDatas.TryGetValue(index, out buffData);

        return buffData;
    }

    public KGambleData GetGambleData(int index)
    {
        for (int i = 0; i < m_gambleDatas.Count; i++)
        {
            KGambleData data = m_gambleDatas[i];
            if (index == data.m_index)
            {
                return data;
            }
        }

        return null;
    }

    public KShopData GetShopData(int index)
    {
        KShopData data = null;
        m_shopDatas.TryGetValue(index, out data);
        return data;
    }

    public KPackageData GetPackageData(int index)
    {
        KPackageData data = null;
        m_packageTable.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Shop entries are searched before packages, so a product ID present in both resolves to the
    /// shop index; 0 means no match.
    /// </summary>
    public int GetShopIndexByProductID(string productID)
    {
        foreach (KeyValuePair<int, KShopData> pair in m_shopDatas)
        {
            KShopData shopData = pair.Value;
            if (shopData.m_productID == productID)
                return shopData.m_index;
        }

        foreach (KeyValuePair<int, KPackageData> pair in m_packageTable)
        {
            KPackageData packageData = pair.Value;
            // Package indexes are stored as uint and cast back to int for the result.
            if (packageData.m_productID == productID)
                return (int)packageData.m_index;
        }

        return 0;
    }

    public List<KHelpData> GetHelpDataGroup(int index)
    {
        List<KHelpData> group = null;
        m_helpTable.TryGetValue(index, out group);
        return group;
    }

    public List<KPackageRewardData> GetPackageRewardData(int packageIdx)
    {
        List<KPackageRewardData> datas = null;
        m_packageRewardTable.TryGetValue(packageIdx, out datas);
        return datas;
    }

    public KSlotShopData GetSlotShopData(int index)
    {
        KSlotShopData data = null;
        m_slotShopDatas.TryGetValue(index, out data);
        return data;
    }

    public KEnchantData GetEnchantDataByLevel(int level)
    {
        KEnchantData data;
        m_enchantDatas.TryGetValue(level, out data);
        return data;
    }

    public KEnemyAbilityByLevel GetEnemyAbilityByLevel(int level)
    {
        KEnemyAbilityByLevel data;
        m_enemyAbilitys.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// An unknown level yields a price of 0.
    /// </summary>
    public int GetPriceItemGlow(int level)
    {
        int price;
        m_itemLevelupPriceTable.TryGetValue(level, out price);
        return price;
    }

    public KPerformanceData GetPerformance(int level)
    {
        KPerformanceData data;
        m_performanceTable.TryGetValue(level, out data);
        return data;
    }
    #endregion
    #region Basis

    /// <summary>
    /// 데이터를 불러와서 메모리에 올려놓는 함수
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public IEnumerator LoadTextAsset(string fileName)
    {
        m_offset = 0;
        m_currentByteArray = null;
        m_currentFilename = fileName;

        string PATH = KString.Format(PATH_DATA, fileName);
        TextAsset asset = Resources.Load(PATH) as TextAsset;

        if (null == asset)
        {

        }
        else
        {
            m_currentByteArray = asset.bytes;
        }
        yield return null;
    }

    /// <summary>
    /// Per-record callback. It must advance m_offset past exactly one record, because the next
    /// iteration continues from wherever it stops.
    /// </summary>
    delegate void OnLoop(int index, int totalCount);

    /// <summary>
    /// Optional step run after a file's records and digest are handled; Load passes none.
    /// </summary>
    delegate void OnEnd();

    /// <summary>
    /// Expected layout: an optional three-byte marker, a 16-bit record count, then for each record
    /// two bytes that are skipped, followed by the body read by DoLoop. A marked file then holds a
    /// 16-bit key length, the key, and digest bytes running to the end of the file.
    /// </summary>
    IEnumerator LoadAssetWithLoopCallback(string assetName, OnLoop DoLoop, OnEnd DoEnd = null)
    {
        yield return StartCoroutine(LoadTextAsset(assetName));
        if (null != m_currentByteArray)
        {
            bool isExistBOM = false;
            if (IsExistBOM(ref m_currentByteArray))
            {
                isExistBOM = true;
                // Skipping the marker keeps the count read aligned.
                m_offset += m_bombomShakeItShakeIt.Length;
            }

            // The count is a signed 16-bit value, so zero or a negative count runs no callback.
            short count = ShortAtOffset(ref m_offset);
            for (int i = 0; i < count; i++)
            {
                // The two bytes before each record are stepped over without being read.
                m_offset += 2;
                DoLoop(i, count);
            }

            //해쉬 체크
            if (isExistBOM)
            {
                //해쉬 키를 한번만 가져오도록 함, 이후 데이터부터는 무시함.
                if (null == m_HMACMD5)
                {
                    // Only the first marked file's key is read; every later file is checked with
                    // the same HMAC instance.
                    m_keyBytesLength = ShortAtOffset(ref m_offset);

                    byte[] stringByte = new byte[m_keyBytesLength];
                    Array.Copy(m_currentByteArray, m_offset, stringByte, 0, m_keyBytesLength);
                    m_HMACMD5 = new HMACMD5(stringByte);
                }
                else
                {
                    // Later files skip their 2-byte length field and are taken to hold a key of
                    // the m_keyBytesLength read from the first file.
                    m_offset += 2;
                }
                // Both branches step over the key bytes, leaving the cursor at the start of the
                // digest.
                m_offset += m_keyBytesLength;

                int totalLength = m_currentByteArray.Length;

                // Everything after the key is treated as the expected digest.
                byte[] etcBytes = new byte[totalLength - m_offset];
                Array.Copy(m_currentByteArray, m_offset, etcBytes, 0, totalLength - m_offset);

                // The hashed span runs from byte 0, marker included, up to the key-length field:
                // total, minus the digest, minus the 2-byte length, minus the key. A 120-byte file
                // with a 6-byte key and a 16-byte digest hashes its first 120 − 16 − 2 − 6 = 96
                // bytes.
                byte[] cryptoBytes = new byte[(totalLength - etcBytes.Length - 2 - m_keyBytesLength)];
                Array.Copy(m_currentByteArray, 0, cryptoBytes, 0, cryptoBytes.Length);

                byte[] dataBytes = m_HMACMD5.ComputeHash(cryptoBytes);

                if (false == IsMatchDigest(ref dataBytes, ref etcBytes))
                {

                }
            }

            if (null != DoEnd)
                DoEnd();
        }
    }

    /// <summary>
    /// Compares the first three bytes against m_bombomShakeItShakeIt; an array shorter than three
    /// bytes throws IndexOutOfRangeException.
    /// </summary>
    static bool IsExistBOM(ref byte[] bytes)
    {
        if (bytes[0] == m_bombomShakeItShakeIt[0] && bytes[1] == m_bombomShakeItShakeIt[1] && bytes[2] == m_bombomShakeItShakeIt[2])
            return true;

        return false;
    }
    /// <summary>
    /// Reads one byte and moves the cursor by 1. All the AtOffset readers return the value at the
    /// old offset and leave offset pointing just past it.
    /// </summary>
    public byte ByteAtOffset(ref int offset)
    {
        int currentOffset = offset;
        offset += 1;
        return m_currentByteArray[currentOffset];
    }

    /// <summary>
    /// Reads a two-byte little-endian value through ByteToInt16.
    /// </summary>
    public short ShortAtOffset(ref int offset)
    {
        int currentOffset = offset;
        offset += 2;
        return ByteToInt16(currentOffset);
    }

    /// <summary>
    /// Reads a four-byte little-endian value through ByteToInt32.
    /// </summary>
    public int IntAtOffset(ref int offset)
    {
        int currentOffset = offset;
        offset += 4;
        return ByteToInt32(currentOffset);
    }

    /// <summary>
    /// Reads an eight-byte little-endian value through ByteToInt64.
    /// </summary>
    public Int64 Int64AtOffset(ref int offset)
    {
        int currentOffset = offset;
        offset += 8;
        return ByteToInt64(currentOffset);
    }

    /// <summary>
    /// Reads a float with BitConverter.ToSingle, which follows the platform's byte order; the
    /// integer readers here decode little-endian explicitly.
    /// </summary>
    public float FloatAtOffset(ref int offset)
    {
        int currentOffset = offset;
        offset += 4;
        return BitConverter.ToSingle(m_currentByteArray, currentOffset);
    }

    /// <summary>
    /// A string is a 16-bit little-endian byte length followed by that many UTF-8 bytes. The cursor
    /// moves by 2 + length whether or not the decode succeeds.
    /// </summary>
    public string StringAtOffset(ref int offset)
    {
        short length = ByteToInt16(offset);
        offset += 2;
        int strOffset = offset;
        offset += length;
        return BytesToStr(strOffset, length);
    }

    UTF8Encoding m_encoding = new UTF8Encoding();

    /// <summary>
    /// When offset + len runs past the buffer, shows a message box naming m_currentFilename and
    /// returns an empty string. A negative len also gives an empty string.
    /// </summary>
    public string BytesToStr(int offset, int len)
    {
        if (m_currentByteArray.Length < (offset + len))
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "주  의", KString.Format("데이터와 테이블이 형식이 일치하지 않습니다. <<{0}>>", m_currentFilename));
            return string.Empty;
        }

        if (len < 0)
            return string.Empty;


        return m_encoding.GetString(m_currentByteArray, offset, len);
    }


    // 8 Bytes
    public Int64 ByteToInt64(int idx)
    {
        return
            ((long)(m_currentByteArray[idx + 0] & 0xff) << 0) |
            ((long)(m_currentByteArray[idx + 1] & 0xff) << 8) |
            ((long)(m_currentByteArray[idx + 2] & 0xff) << 16) |
            ((long)(m_currentByteArray[idx + 3] & 0xff) << 24) |
            ((long)(m_currentByteArray[idx + 4] & 0xff) << 32) |
            ((long)(m_currentByteArray[idx + 5] & 0xff) << 40) |
            ((long)(m_currentByteArray[idx + 6] & 0xff) << 48) |
            ((long)(m_currentByteArray[idx + 7] & 0xff) << 56);
    }

    /// <summary>
    /// Writes src into dst[idx..idx+7], least significant byte first, the inverse of ByteToInt64.
    /// </summary>
    public void Int64ToByte(Int64 src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((0xffL & (src >> 0)));
        dst[idx + 1] = (byte)((0xffL & (src >> 8)));
        dst[idx + 2] = (byte)((0xffL & (src >> 16)));
        dst[idx + 3] = (byte)((0xffL & (src >> 24)));
        dst[idx + 4] = (byte)((0xffL & (src >> 32)));
        dst[idx + 5] = (byte)((0xffL & (src >> 40)));
        dst[idx + 6] = (byte)((0xffL & (src >> 48)));
        dst[idx + 7] = (byte)((0xffL & (src >> 56)));
    }

    // 4 Bytes
    public int ByteToInt32(int idx)
    {
        return
            ((m_currentByteArray[idx + 0] & 0xff) << 0) |
            ((m_currentByteArray[idx + 1] & 0xff) << 8) |
            ((m_currentByteArray[idx + 2] & 0xff) << 16) |
            ((m_currentByteArray[idx + 3] & 0xff) << 24);
    }

    /// <summary>
    /// Inverse of ByteToInt32: writes four bytes into dst, least significant first.
    /// </summary>
    public void Int32ToByte(int src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((0xff & (src >> 0)));
        dst[idx + 1] = (byte)((0xff & (src >> 8)));
        dst[idx + 2] = (byte)((0xff & (src >> 16)));
        dst[idx + 3] = (byte)((0xff & (src >> 24)));
    }

    // 2 Bytes
    public short ByteToInt16(int idx)
    {
        return (short)
            (((m_currentByteArray[idx + 0] & 0xff) << 0) |
             ((m_currentByteArray[idx + 1] & 0xff) << 8));
    }

    /// <summary>
    /// Inverse of ByteToInt16: writes the low byte, then the high byte.
    /// </summary>
    public void Int16ToByte(short src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((0xff & (src >> 0)));
        dst[idx + 1] = (byte)((0xff & (src >> 8)));
    }

    /// <summary>
    /// Byte-for-byte comparison. A null or empty array on either side, or a length difference,
    /// counts as no match.
    /// </summary>
    static bool IsMatchDigest(ref byte[] x, ref byte[] y)
    {
        if (x == null) return false;
        if (x.Length == 0) return false;
        if (y == null) return false;
        if (y.Length == 0) return false;

        if (x.Length != y.Length) return false;

        for (int i = 0; i < x.Length; i++)
        {
            if (x[i] != y[i])
                return false;
        }

        return true;
    }
    #endregion

    #region Table Convert Function

    /// <summary>
    /// One LEVELTABLE record feeds six tables keyed by the level in its first column: level-up
    /// price, performance, enchant, enemy ability, experience and enemy experience. A repeated
    /// level makes the first Dictionary.Add throw, which stops the load.
    /// </summary>
    void DoLoopLevelTable(int position, int totalCount)
    {
        if (m_enchantDatas == null)
        {
            m_enchantDatas = new Dictionary<int, KEnchantData>();
        }

        if (m_enemyAbilitys == null)
        {
            m_enemyAbilitys = new Dictionary<int, KEnemyAbilityByLevel>();
        }

        if (m_expDatas == null)
        {
            m_expDatas = new Dictionary<int, long>();
        }

        if (m_enemyExpTable == null)
        {
            m_enemyExpTable = new Dictionary<int, int>();
        }

        KEnchantData data = new KEnchantData();
        int rev = IntAtOffset(ref m_offset);//0 level
        // These three columns are read only to move the cursor to the price column.
        IntAtOffset(ref m_offset);
        IntAtOffset(ref m_offset);
        IntAtOffset(ref m_offset);
        m_itemLevelupPriceTable.Add(rev, IntAtOffset(ref m_offset));
        data.m_armorUp = IntAtOffset(ref m_offset);
        data.m_weaponUp = FloatAtOffset(ref m_offset);
        data.m_resistUp = IntAtOffset(ref m_offset);

        //performance
        KPerformanceData pdata = new KPerformanceData();
        pdata.m_armor = IntAtOffset(ref m_offset);
        pdata.m_accesory = IntAtOffset(ref m_offset);
        pdata.m_weapon = IntAtOffset(ref m_offset);
        // These two columns are floats truncated toward zero, so 2.9 is stored as 2.
        pdata.m_optionSTR = (int)FloatAtOffset(ref m_offset);
        pdata.m_optionVIT = (int)FloatAtOffset(ref m_offset);
        pdata.m_optionINT = IntAtOffset(ref m_offset);
        m_performanceTable.Add(rev, pdata);


        // The gold and stone prices of the enchant data come after the performance columns, so the
        // reads follow the file's column order rather than the object's fields.
        data.m_priceGold = IntAtOffset(ref m_offset);
        data.m_priceStone = IntAtOffset(ref m_offset);

        m_enchantDatas.Add(rev, data);

        KEnemyAbilityByLevel enemyLevelData = new KEnemyAbilityByLevel();

        enemyLevelData.m_attack = IntAtOffset(ref m_offset);
        enemyLevelData.m_hp = IntAtOffset(ref m_offset);
        enemyLevelData.m_defense = IntAtOffset(ref m_offset);

        m_enemyAbilitys.Add(rev, enemyLevelData);

        Int64 exp = Int64AtOffset(ref m_offset);
        m_expDatas.Add(rev, exp);

        int enemyExp = IntAtOffset(ref m_offset);
        m_enemyExpTable.Add(rev, enemyExp);
    }

    /// <summary>
    /// Reads the whole record before checking for a repeated index. A duplicate is logged and
    /// dropped while the cursor still ends at the next record.
    /// </summary>
    void DoLoopUnitChamp(int position, int totalCount)
    {
        if (m_champDatas == null)
        {
            m_champDatas = new Dictionary<int, KChampData>();
        }

        KChampData data = new KChampData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);
        data.m_str = IntAtOffset(ref m_offset);
        data.m_vit = IntAtOffset(ref m_offset);
        data.m_dex = IntAtOffset(ref m_offset);
        data.m_int = IntAtOffset(ref m_offset);
        data.m_weaponIndex = IntAtOffset(ref m_offset);
        data.m_inventorySlotCount = IntAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);

        if (m_champDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_champDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Fills m_mercenaryDatas with KUnitData read in mercenary column order; a repeated index is
    /// logged and skipped after its record is fully read.
    /// </summary>
    void DoLoopUnitMercenary(int position, int totalCount)
    {
        if (m_mercenaryDatas == null)
        {
            m_mercenaryDatas = new Dictionary<int, KUnitData>();
        }

        KUnitData data = new KUnitData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);
        data.m_HP = FloatAtOffset(ref m_offset);
        data.m_minATK = FloatAtOffset(ref m_offset);
        data.m_maxATK = FloatAtOffset(ref m_offset);
        data.m_DEF = FloatAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_sight = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);

        if (m_mercenaryDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_mercenaryDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Grade and HP pairs keyed by grade, the value that GetBalanceMonDataByLevel computes as level
    /// / 50.
    /// </summary>
    void DoLoopBalanceMon(int position, int totalCount)
    {
        if (m_balanceMonDatas == null)
        {
            m_balanceMonDatas = new Dictionary<int, KBalanceMonData>();
        }

        KBalanceMonData data = new KBalanceMonData();

        data.m_grade = IntAtOffset(ref m_offset);
        data.m_HP = IntAtOffset(ref m_offset);

        if (m_balanceMonDatas.ContainsKey(data.m_grade))
        {
            KDebug.LogError("BalanceMon Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_balanceMonDatas.Add(data.m_grade, data);
    }

    /// <summary>
    /// Rows sharing a group index become alternatives in one list, and GetMapData picks one of them
    /// at random.
    /// </summary>
    void DoLoopUnitGroup(int position, int totalCount)
    {
        if (m_unitGroupDatas == null)
        {
            m_unitGroupDatas = new Dictionary<int, List<KUnitGroupData>>();
        }

        KUnitGroupData unitGroupData = new KUnitGroupData();
        unitGroupData.m_groupIndex = IntAtOffset(ref m_offset);
        unitGroupData.m_desc = StringAtOffset(ref m_offset);
        unitGroupData.m_unitIndexs = new List<int>();
        // Five fixed monster columns; a zero marks an empty column and is not added.
        for (int i = 0; i < 5; i++)
        {
            int monsterIndex = IntAtOffset(ref m_offset);
            if (monsterIndex != 0)
                unitGroupData.m_unitIndexs.Add(monsterIndex);
        }
        

        List<KUnitGroupData> groups = null;

        if (m_unitGroupDatas.TryGetValue(unitGroupData.m_groupIndex, out groups) == false)
        {
            groups = new List<KUnitGroupData>();
            m_unitGroupDatas.Add(unitGroupData.m_groupIndex, groups);
        }

        groups.Add(unitGroupData);
    }

    /// <summary>
    /// Enum.Parse throws when the shader column is not a member name of eSHADER_TYPE. All four
    /// skill action indexes are kept, zeros included, unlike the zero-filtered columns in other
    /// loaders.
    /// </summary>
    void DoLoopPet(int position, int totalCount)
    {
        if (m_petDatas == null)
        {
            m_petDatas = new Dictionary<int, KPetData>();
        }

        KPetData data = new KPetData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_scale = FloatAtOffset(ref m_offset);
        data.m_headupHeight = FloatAtOffset(ref m_offset);
        data.m_shaderType = (eSHADER_TYPE)Enum.Parse(typeof(eSHADER_TYPE), StringAtOffset(ref m_offset));
        
        data.m_hideNodeName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);
       
        data.m_HP = FloatAtOffset(ref m_offset);
        data.m_minATK = FloatAtOffset(ref m_offset);
        data.m_maxATK = FloatAtOffset(ref m_offset);
        data.m_DEF = FloatAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_sight = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);
        data.m_normalAttackCount = IntAtOffset(ref m_offset);
        data.m_skillCount = IntAtOffset(ref m_offset);

        data.m_skillActionIndexs = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            data.m_skillActionIndexs.Add(IntAtOffset(ref m_offset));
        }
        data.m_resist = FloatAtOffset(ref m_offset);

        if (m_petDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_petDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Monster record: three buff columns with zeros dropped, then combat stats and their
    /// accumulation values, four skill action indexes kept as read, and four resistances plus
    /// experience.
    /// </summary>
    void DoLoopUnitMon(int position, int totalCount)
    {
        if (m_monDatas == null)
        {
            m_monDatas = new Dictionary<int, KUnitData>();
        }

        KUnitData data = new KUnitData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_scale = FloatAtOffset(ref m_offset);
        data.m_headupHeight = FloatAtOffset(ref m_offset);
        data.m_shaderType = (eSHADER_TYPE)Enum.Parse(typeof(eSHADER_TYPE), StringAtOffset(ref m_offset));

        data.m_hideNodeName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);

        data.m_isLarge = IntAtOffset(ref m_offset);
        data.m_contentsType = IntAtOffset(ref m_offset);

        data.m_buffs = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            int bufIndex = IntAtOffset(ref m_offset);
            if (bufIndex != 0)
                data.m_buffs.Add(bufIndex);
        }

        data.m_HP = FloatAtOffset(ref m_offset);
        data.m_minATK = FloatAtOffset(ref m_offset);
        data.m_maxATK = FloatAtOffset(ref m_offset);
        data.m_DEF = FloatAtOffset(ref m_offset);
        data.m_ATKAccumValue = FloatAtOffset(ref m_offset);
        data.m_DEFAccumValue = FloatAtOffset(ref m_offset);
        data.m_HPAccumValue = FloatAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_sight = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);
        data.m_normalAttackCount = IntAtOffset(ref m_offset);
        data.m_skillCount = IntAtOffset(ref m_offset);

        data.m_skillActionIndexs = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            data.m_skillActionIndexs.Add(IntAtOffset(ref m_offset));
        }

        data.m_fireResist = FloatAtOffset(ref m_offset);
        data.m_iceResist = FloatAtOffset(ref m_offset);
        data.m_lightningResist = FloatAtOffset(ref m_offset);
        data.m_poisonResist = FloatAtOffset(ref m_offset);
        data.m_exp = FloatAtOffset(ref m_offset);

        if (m_monDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_monDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Reads a legend option: index, type name, description, display name, and two min/max pairs.
    /// It adds to m_optionDatas without creating that table, so DoLoopOption must have run first.
    /// </summary>
    void DoLoopOptionLegend(int position, int totalCount)
    {
        KOptionData optionData = new KOptionData();
        optionData.m_optionClass = eOPTION_CLASS.LEGEND;
        optionData.m_index = IntAtOffset(ref m_offset);
        optionData.m_type = (eOPTION_TYPE)Enum.Parse(typeof(eOPTION_TYPE), StringAtOffset(ref m_offset));
        optionData.m_description = StringAtOffset(ref m_offset);
        optionData.m_name = StringAtOffset(ref m_offset);

        optionData.m_min.Add(FloatAtOffset(ref m_offset));
        optionData.m_max.Add(FloatAtOffset(ref m_offset));
        optionData.m_min.Add(FloatAtOffset(ref m_offset));
        optionData.m_max.Add(FloatAtOffset(ref m_offset));

        Dictionary<int, KOptionData> group = null;

        if (m_optionDatas.TryGetValue(optionData.m_type, out group) == false)
        {
            group = new Dictionary<int, KOptionData>();

            m_optionDatas.Add(optionData.m_type, group);
        }

        if (group.ContainsKey(optionData.m_index))
        {
            KDebug.LogError("OptionLegend Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        group.Add(optionData.m_index, optionData);
        m_options.Add(optionData.m_index, optionData);
    }


    /// <summary>
    /// Each option is stored twice: in its type's dictionary inside m_optionDatas and in the flat
    /// m_options. A repeated index within the same type is logged and skipped.
    /// </summary>
    void DoLoopOption(int position, int totalCount)
    {
        if (m_optionDatas == null)
        {
            m_optionDatas = new Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>>();
        }

        KOptionData optionData = new KOptionData();

        optionData.m_index = IntAtOffset(ref m_offset);
        optionData.m_type = (eOPTION_TYPE)Enum.Parse(typeof(eOPTION_TYPE), StringAtOffset(ref m_offset));
        optionData.m_description = StringAtOffset(ref m_offset);
        optionData.m_optionGrade = IntAtOffset(ref m_offset);
        optionData.m_grow = ShortAtOffset(ref m_offset);
        
        // Values alternate min, max, min, max, so m_min and m_max get two entries each, at
        // matching positions.
        optionData.m_min.Add(FloatAtOffset(ref m_offset));
        optionData.m_max.Add(FloatAtOffset(ref m_offset));
        optionData.m_min.Add(FloatAtOffset(ref m_offset));
        optionData.m_max.Add(FloatAtOffset(ref m_offset));

        // Eight class flags stored as 16-bit values; only 1 counts as true.
        for (int i = 0; i < 8; i++)
        {
            optionData.m_possibleClass[i] = 1 == ShortAtOffset(ref m_offset);
        }
            

        Dictionary<int, KOptionData> group = null;

        if (m_optionDatas.TryGetValue(optionData.m_type, out group) == false)
        {
            group = new Dictionary<int, KOptionData>();

            m_optionDatas.Add(optionData.m_type, group);
        }

        if (group.ContainsKey(optionData.m_index))
        {
            KDebug.LogError("Option Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        group.Add(optionData.m_index, optionData);

        if(m_options.ContainsKey(optionData.m_index))
        {
            KDebug.Log("Attibute Conversion 과정 에서 같은 Index 가 존재합니다.");
        }
        m_options.Add(optionData.m_index, optionData);
    }

    /// <summary>
    /// Keyed by enchant level, with no duplicate check, so a repeated level throws in Add.
    /// </summary>
    void DoLoopItemEnchant(int position, int totalCount)
    {
        KItemEnchant data = new KItemEnchant();

        data.m_level = IntAtOffset(ref m_offset);
        data.m_normalCount = IntAtOffset(ref m_offset);
        data.m_normalPrice = IntAtOffset(ref m_offset);
        data.m_normalChance = FloatAtOffset(ref m_offset);
        data.m_specialCount = IntAtOffset(ref m_offset);
        data.m_specialPrice = IntAtOffset(ref m_offset);
        data.m_specialChance = FloatAtOffset(ref m_offset);
        data.m_increment = FloatAtOffset(ref m_offset);

      

        m_itemEnchantTable.Add(data.m_level, data);
    }

    /// <summary>
    /// Entries are kept in file order with no duplicate check; the drop lookups scan them linearly
    /// and return the first match.
    /// </summary>
    void DoLoopDropItem(int position, int totalCount)
    {
        if (m_dropItemDatas == null)
        {
            m_dropItemDatas = new List<KDropItemData>();
        }

        KDropItemData data = new KDropItemData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);

        m_dropItemDatas.Add(data);
    }

    /// <summary>
    /// The four flag columns are ints where only 1 means true. A repeated index is logged and
    /// skipped after the whole record is read.
    /// </summary>
    void DoLoopBuff(int position, int totalCount)
    {
        if (m_buffDatas == null)
        {
            m_buffDatas = new Dictionary<int, KBuffData>();
        }

        KBuffData data = new KBuffData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eBUFF_TYPE)Enum.Parse(typeof(eBUFF_TYPE), StringAtOffset(ref m_offset));
        data.m_isChampion = 1 == IntAtOffset(ref m_offset);
        data.m_isUnique = 1 == IntAtOffset(ref m_offset);
        data.m_isBoss = 1 == IntAtOffset(ref m_offset);
        data.m_isTower = 1 == IntAtOffset(ref m_offset);
        data.m_typeIndex = IntAtOffset(ref m_offset);
        data.m_duration = FloatAtOffset(ref m_offset);
        data.m_value1 = FloatAtOffset(ref m_offset);
        data.m_value2 = FloatAtOffset(ref m_offset);

        if(m_buffDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("Buff Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_buffDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Appended in file order; the price type column is cast directly to ePRICE_TYPE.
    /// </summary>
    void DoLoopGamble(int position, int totalCount)
    {
        if (m_gambleDatas == null)
        {
            m_gambleDatas = new List<KGambleData>();
        }

        KGambleData data = new KGambleData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        data.m_slotType = IntAtOffset(ref m_offset);
        data.m_priceType = (ePRICE_TYPE)IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);

        m_gambleDatas.Add(data);
    }

    /// <summary>
    /// The index column groups the pages and is not stored on KHelpData itself; pages keep file
    /// order within their group.
    /// </summary>
    void DoLoopHelp(int position,int totalCount)
    {
        KHelpData data = new KHelpData();;

        int index = IntAtOffset(ref m_offset);
        data.m_title = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);

        List<KHelpData> group;
        if(!m_helpTable.TryGetValue(index,out group))
        {
            group = new List<KHelpData>();

            m_helpTable.Add(index, group);
        }

        group.Add(data);
    }

    /// <summary>
    /// Four item/count column pairs. A pair with item index 0 is dropped from both lists together,
    /// which keeps m_itemIndexs and m_itemCounts parallel.
    /// </summary>
    void DoLoopPackageReward(int position,int totalCount)
    {
        KPackageRewardData data = new KPackageRewardData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_packageIdx = IntAtOffset(ref m_offset);
        data.m_condition1 = IntAtOffset(ref m_offset);
        data.m_condition2 = IntAtOffset(ref m_offset);

        for(int i = 0; i < 4; i++)
        {
            int itemIndex = IntAtOffset(ref m_offset);
            int itemCount = IntAtOffset(ref m_offset);
            if(itemIndex != 0)
                data.m_itemIndexs.Add(itemIndex);
            if(itemIndex != 0)
                data.m_itemCounts.Add(itemCount);
        }

        List<KPackageRewardData> datas;
        
        if(!m_packageRewardTable.TryGetValue(data.m_packageIdx, out datas))
        {
            datas = new List<KPackageRewardData>();
            m_packageRewardTable.Add(data.m_packageIdx, datas);
        }

        datas.Add(data);
    }

    /// <summary>
    /// The int index column is cast to uint on the object and back to int for the key, so the key
    /// equals the value read.
    /// </summary>
    void DoLoopPackage(int position, int totalCount)
    {
        if (m_packageTable == null)
        {
            m_packageTable = new Dictionary<int, KPackageData>();
        }

        KPackageData data = new KPackageData();

        data.m_index = (uint)IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_selling = IntAtOffset(ref m_offset);
        data.m_groupID = IntAtOffset(ref m_offset);
        data.m_buyHeroLevelMin = IntAtOffset(ref m_offset);
        data.m_buyHeroLevelMax = IntAtOffset(ref m_offset);
        data.m_buyFloorLevelMin = IntAtOffset(ref m_offset);
        data.m_buyFloorLevelMax = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);
        data.m_bonusIndex = (uint)IntAtOffset(ref m_offset);
        data.m_bonusCount = IntAtOffset(ref m_offset);
        data.m_productID = StringAtOffset(ref m_offset);

        if (m_packageTable.ContainsKey((int)data.m_index))
        {
            KDebug.LogError("PackageTable Conversion 과정에서 같은 Index 가 존재합니다.");
            return;
        }

        m_packageTable.Add((int)data.m_index, data);
    }

    /// <summary>
    /// Keyed by shop index; the product ID read last is what GetShopIndexByProductID matches
    /// against.
    /// </summary>
    void DoLoopShop(int position, int totalCount)
    {
        if (m_shopDatas == null)
        {
            m_shopDatas = new Dictionary<int, KShopData>();
        }

        KShopData data = new KShopData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);
        data.m_bonusItemIndex = IntAtOffset(ref m_offset);
        data.m_bonusItemCount = IntAtOffset(ref m_offset);
        data.m_packageIndex = IntAtOffset(ref m_offset);
        data.m_buyPossibleCount = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_priceCount = IntAtOffset(ref m_offset);
        data.m_productID = StringAtOffset(ref m_offset);

        if (m_shopDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ShopTable Conversion 과정에서 같은 Index 가 존재합니다.");
            return;
        }

        m_shopDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// Keyed by index; a repeated index is logged and skipped after the record is read.
    /// </summary>
    void DoLoopSlotShop(int position, int totalCount)
    {
        if (m_slotShopDatas == null)
        {
            m_slotShopDatas = new Dictionary<int, KSlotShopData>();
        }

        KSlotShopData data = new KSlotShopData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_slotType = IntAtOffset(ref m_offset);
        data.m_buyCount = IntAtOffset(ref m_offset);
        data.m_afterCount = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);

        if (m_slotShopDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("InventorySlotShop Conversion 과정에서 같은 Index 가 존재합니다.");
            return;
        }

        m_slotShopDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// No duplicate check, so a repeated index throws in Add.
    /// </summary>
    void DoLoopKickcode(int position, int totalCount)
    {
        if (m_kickcodes == null)
        {
            m_kickcodes = new Dictionary<int, string>();
        }

        int index = IntAtOffset(ref m_offset);
        string code = StringAtOffset(ref m_offset);

        m_kickcodes.Add(index, code);
    }

    /// <summary>
    /// The index column is read only to advance the cursor; tips are kept in file order.
    /// </summary>
    void DoLoopTip(int position, int totalCount)
    {
        if (m_tips == null)
        {
            m_tips = new List<string>();
        }

        int index = IntAtOffset(ref m_offset);
        string tip = StringAtOffset(ref m_offset);

        m_tips.Add(tip);
    }

    /// <summary>
    /// Each record is a single string appended to the nickname slang list.
    /// </summary>
    void DoLoopSlangId(int position, int totalCount)
    {
        if (m_slangIdTable == null)
        {
            m_slangIdTable = new List<string>();
        }

        string name = StringAtOffset(ref m_offset);

        m_slangIdTable.Add(name);
    }

    /// <summary>
    /// Each record is a single string appended to the chat slang list.
    /// </summary>
    void DoLoopSlangChat(int position, int totalCount)
    {
        if (m_slangChatTable == null)
        {
            m_slangChatTable = new List<string>();
        }

        string name = StringAtOffset(ref m_offset);

        m_slangChatTable.Add(name);
    }

    /// <summary>
    /// The three enum columns are parsed by member name, and an unknown name throws and stops the
    /// load.
    /// </summary>
    void DoLoopQuest(int position, int totalCount)
    {
        KQuest data = new KQuest();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eQUEST_TYPE)Enum.Parse(typeof(eQUEST_TYPE), StringAtOffset(ref m_offset));
        data.m_description = StringAtOffset(ref m_offset);
        data.m_tagetCount = IntAtOffset(ref m_offset);
        data.m_itemType = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_itemClass = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_rewardItemIndex = IntAtOffset(ref m_offset);
        data.m_rewardItemCount = IntAtOffset(ref m_offset);
        data.m_floor = IntAtOffset(ref m_offset);

        m_questTable.Add(data);
    }

    /// <summary>
    /// The first record of each type creates its list and is also added to m_baseAchievement. Later
    /// records of that type only extend the list, whose file order GetAchievementData depends on.
    /// </summary>
    void DoLoopAchievement(int position, int totalCount)
    {
        KAchievement data = new KAchievement();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eACHIEVEMENT_TYPE)Enum.Parse(typeof(eACHIEVEMENT_TYPE), StringAtOffset(ref m_offset));
        data.m_description = StringAtOffset(ref m_offset);
        data.m_tagetCount = IntAtOffset(ref m_offset);
        data.m_rewardItemIndex = IntAtOffset(ref m_offset);
        data.m_rewardItemCount = IntAtOffset(ref m_offset);
        data.m_titleIndex = IntAtOffset(ref m_offset);

        List<KAchievement> datas = null;

        if (m_achievementTable.TryGetValue(data.m_type, out datas) == false)
        {
            datas = new List<KAchievement>();
            m_achievementTable.Add(data.m_type, datas);

            m_baseAchievement.Add(data);
        }

        datas.Add(data);
    }

    /// <summary>
    /// Keyed by floor, with no duplicate check, so a repeated floor throws in Add.
    /// </summary>
    void DoLoopTower(int position, int totalCount)
    {
        if (m_towerDatas == null)
        {
            m_towerDatas = new Dictionary<int, KTowerData>();
        }

        KTowerData data = new KTowerData();
        data.m_floor = IntAtOffset(ref m_offset);
        data.m_itemType = (eITEM_TYPE)System.Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_itemClass = (eITEM_CLASS)System.Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);
        data.m_level = IntAtOffset(ref m_offset);
        data.m_health = IntAtOffset(ref m_offset);
        data.m_attack = IntAtOffset(ref m_offset);
        data.m_defense = IntAtOffset(ref m_offset);
        data.m_addBossCount = IntAtOffset(ref m_offset);
        data.m_addBossBuffCount = IntAtOffset(ref m_offset);
        data.m_minionCount = IntAtOffset(ref m_offset);
        data.m_bossIndex = IntAtOffset(ref m_offset);

        m_towerDatas.Add(data.m_floor, data);
    }

    /// <summary>
    /// Up to three monsters, three bosses and one bonus boss. Zero columns are skipped, and a list
    /// stays null when all of its columns are zero.
    /// </summary>
    void DoLoopMap(int position, int totalCount)
    {
        if (m_mapDatas == null)
        {
            m_mapDatas = new Dictionary<int, KMapData>();
        }

        KMapData data = new KMapData();

        data.m_floor = IntAtOffset(ref m_offset);
        data.m_count = IntAtOffset(ref m_offset);
        data.m_bossCount = IntAtOffset(ref m_offset);
        for (int i = 0; i < 3; i++)
        {
            int monsterIndex = IntAtOffset(ref m_offset);
            if (monsterIndex == 0)
                continue;

            if (data.m_monsterIndexs == null)
                data.m_monsterIndexs = new List<int>();

            data.m_monsterIndexs.Add(monsterIndex);
        }

        for (int i = 0; i < 3; i++)
        {
            int bossIndex = IntAtOffset(ref m_offset);
            if (bossIndex == 0)
                continue;

            if (data.m_bossIndexs == null)
                data.m_bossIndexs = new List<int>();

            data.m_bossIndexs.Add(bossIndex);
        }

        int bossindex = IntAtOffset(ref m_offset);
        if (bossindex != 0)
        {
            if (data.m_bonusBossIndexs == null)
                data.m_bonusBossIndexs = new List<int>();

            data.m_bonusBossIndexs.Add(bossindex);
        }



        if (m_mapDatas.ContainsKey(data.m_floor))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_mapDatas.Add(data.m_floor, data);
    }

    /// <summary>
    /// Reads a level and then its 8-byte experience into m_expDatas.
    /// </summary>
    void DoLoopExp(int position, int totalCount)
    {
        if (m_expDatas == null)
        {
            m_expDatas = new Dictionary<int, Int64>();
        }

        int level = IntAtOffset(ref m_offset);

        if (m_expDatas.ContainsKey(level))
        {
            KDebug.LogError("UnitChamp Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        Int64 exp = Int64AtOffset(ref m_offset);

        m_expDatas.Add(level, exp);
    }

    /// <summary>
    /// Rows with the same action index append their file name to one list in file order.
    /// </summary>
    private void DoLoopAnimation(int position, int totalCount)
    {
        if (m_animationDatas == null)
        {
            m_animationDatas = new Dictionary<int, List<string>>();
        }

        int actionIndex = IntAtOffset(ref m_offset);

        List<string> reengeFileNames;
        if(!m_animationDatas.TryGetValue(actionIndex,out reengeFileNames))
        {
            reengeFileNames = new List<string>();
            m_animationDatas.Add(actionIndex, reengeFileNames);
        }

        // The action key column is read only to advance the cursor.
        string actionkey = StringAtOffset(ref m_offset);
        string animationFileName = StringAtOffset(ref m_offset);

        reengeFileNames.Add(animationFileName);
        
    }

    /// <summary>
    /// Seven set option columns fill m_setOptions[0..6]; the set count is a 16-bit column.
    /// </summary>
    void DoLoopItemSet(int position, int totalCount)
    {
        if (m_itemSetDatas == null)
        {
            m_itemSetDatas = new Dictionary<int, KItemSetData>();
        }

        KItemSetData data = new KItemSetData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_setName = StringAtOffset(ref m_offset);
        data.m_setCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < 7; i++)
            data.m_setOptions[i] = IntAtOffset(ref m_offset);

        if (m_itemSetDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ItemSet Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_itemSetDatas.Add(data.m_index, data);
    }

    /// <summary>
    /// GetRandomBoxItemData compares the m_min and m_max floats with its integer roll and chooses
    /// among the six count columns.
    /// </summary>
    void DoLoopItemRandomBox(int position, int totalCount)
    {
        if (m_itemRandomTable == null)
        {
            m_itemRandomTable = new List<KItemRandomBoxData>();
        }

        KItemRandomBoxData data = new KItemRandomBoxData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_min = FloatAtOffset(ref m_offset);
        data.m_max = FloatAtOffset(ref m_offset);
        for (int i = 0, length = 6; i < length; ++i)
            data.m_counts[i] = IntAtOffset(ref m_offset);

        m_itemRandomTable.Add(data);
    }

    /// <summary>
    /// Registers the item in m_itemDatas, which the weapon, armor or accessory loaders must already
    /// have created, and in m_consumableItemDatas, but not in m_itemAll or the class tables.
    /// </summary>
    void DoLoopItemConsumable(int position, int totalCount)
    {
        if (m_consumableItemDatas == null)
        {
            m_consumableItemDatas = new List<KItemData>();
        }

        KConsumableItemData data = new KConsumableItemData();
        data.m_category = eITEM_CATEGORY.CONSUMABLE;
        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        // Always reads DEFINE.OPTION_MAX_COUNT option columns, whatever m_optionCount says,
        // dropping zeros; m_options stays null when all of them are zero.
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
                data.m_options = new List<int>();

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ItemConsumable Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_itemDatas.Add(data.m_index, data);
        m_consumableItemDatas.Add(data);
    }

    /// <summary>
    /// The column order differs from the armor record: drop floor comes before max stack count, so
    /// each loader must follow its own file's layout.
    /// </summary>
    void DoLoopItemAccesory(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KAccesoryItemData data = new KAccesoryItemData();
        data.m_category = eITEM_CATEGORY.ACCESSORY;
        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_resist = FloatAtOffset(ref m_offset);
        data.m_PvariationMin= IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
                data.m_options = new List<int>();

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);

        // The duplicate check comes after the full record is read, so a skipped duplicate leaves
        // the cursor aligned for the next record.
        if (m_itemDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ItemAccesory Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        List<KItemData> itemValue;
        // Only RARE, LEGEND and SET items go into the class tables that GetRandomItemData
        // searches; items of other classes are reachable only by index or through m_itemAll.
        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                {
                    if (!m_itemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_itemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.LEGEND:
                {
                    if (!m_legendItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_legendItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.SET:
                {
                    if (!m_setItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_setItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;
        }
    }

    /// <summary>
    /// Same flow as the accessory loader, with a defense column, and max stack count read before
    /// drop floor.
    /// </summary>
    void DoLoopItemArmor(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KArmorItemData data = new KArmorItemData();
        data.m_category = eITEM_CATEGORY.WEAR;
        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_defense = FloatAtOffset(ref m_offset);
        data.m_PvariationMin = IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
                data.m_options = new List<int>();

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ItemArmor Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        List<KItemData> itemValue;
        // Buckets the armor item by class into the same three type-keyed tables the accessory
        // loader fills.
        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                {
                    if (!m_itemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_itemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.LEGEND:
                {
                    if (!m_legendItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_legendItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.SET:
                {
                    if (!m_setItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_setItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;
        }
    }

    /// <summary>
    /// The first item loader in Load, so it normally creates m_itemDatas and m_itemAll. It adds
    /// damage gap, action index, range and speed columns after the base stats.
    /// </summary>
    void DoLoopItemWeapon(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KWeaponItemData data = new KWeaponItemData();
        data.m_category = eITEM_CATEGORY.WEAPON;
        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_weaponDamage = FloatAtOffset(ref m_offset);
        data.m_PvariationMin = IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_damageGapMin = FloatAtOffset(ref m_offset);
        data.m_damageGapMax = FloatAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_range = FloatAtOffset(ref m_offset);
        data.m_weaponSpeed = FloatAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
                data.m_options = new List<int>();

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index))
        {
            KDebug.LogError("ItemWeapon Conversion 과정 에서 같은 Index 가 존재합니다.");
            return;
        }

        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        List<KItemData> itemValue;
        // Buckets the weapon item by class into the same three type-keyed tables as armor and
        // accessories.
        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                {
                    if (!m_itemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_itemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.LEGEND:
                {
                    if (!m_legendItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_legendItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;

            case eITEM_CLASS.SET:
                {
                    if (!m_setItemTable.TryGetValue(data.m_type, out itemValue))
                    {
                        itemValue = new List<KItemData>();
                        m_setItemTable.Add(data.m_type, itemValue);
                    }
                    itemValue.Add(data);
                }
                break;
        }
    }

    #endregion
}
