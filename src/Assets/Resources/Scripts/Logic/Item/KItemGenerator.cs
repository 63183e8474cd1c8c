/*
 * Creates game items and world drops. Equipment is rolled from KDataManager tables: an item class
 * is chosen, an item record is picked, then fixed and random options are attached, and each option
 * is applied to the item. The drop helpers decide whether a kill yields loot and pick a drop
 * record and class. They spawn the pickup through KActorManager with a class-specific visual and
 * sound. Every created item gets a persistent ID from GetUniqueID, which keeps its counter in
 * PlayerPrefs, so IDs keep increasing across sessions.
 */
using System.Collections.Generic;
using UnityEngine;

public class KItemGenerator : KMonoSingletonGeneratable<KItemGenerator>
{
    /// <summary>
    /// PlayerPrefs key holding the last issued item ID as a decimal string.
    /// </summary>
    private const string ITEM_GENERATOR_KEY = "ITEM_GENERATOR_KEY";

    private const int OPTION_MIN_COUNT      = 1;
    private const int OPTION_MAX_COUNT      = 3;

    /// <summary>
    /// Cache of the last issued ID; GetUniqueID overwrites it from PlayerPrefs on every call, so
    /// the stored preference is what counts.
    /// </summary>
    private ulong m_uniqueID = 0;

    private TypeDefine.W2DropItemCountInfo m_dropCountInfo; 

    /// <summary>
    /// Write-only; the shown code never reads the stored count info back.
    /// </summary>
    public TypeDefine.W2DropItemCountInfo DropCountInfo
    {
        set
        {
            m_dropCountInfo = value;
        }
    }

    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// Rolls a float in [0, 100] and returns LEGEND when the roll is at or below the configured
    /// legend rate, otherwise RARE. With a rate of 5, a roll of 3.2 gives LEGEND and 7.0 gives
    /// RARE. This path never returns SET or NORMAL.
    /// </summary>
    private eITEM_CLASS GetRandomItemClass()
    {        
        eITEM_CLASS     classType       = eITEM_CLASS.MAX;
      
        float           randomPercent   = UnityEngine.Random.Range(0f, 100f);
        if(randomPercent <= KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_legendDropRate)
        {
            classType = eITEM_CLASS.LEGEND;
        }
        else
        {
            classType = eITEM_CLASS.RARE;
        }

        return classType;
    }

    /// <summary>
    /// Fills an existing item from a random box entry. The caller must pass a non-null item,
    /// because only its fields are set. The count comes from the same data-manager call as the
    /// record.
    /// </summary>
    public void GenerateEnigmaticItem(ref KItem item)
    {
        KItemData   itemData    = null;
        int         itemCount   = 0;

        KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomBoxItemData(ref itemData, ref itemCount);

        item.InitItem(itemData);

        item.m_identify     = true;
        item.m_index        = itemData.m_index;                     
        item.m_requireLevel = itemData.m_requireLevel;
        item.m_count        = itemCount;
    }

    /// <summary>
    /// The class and type are fixed to SET and WEAPON, so the switch always takes the weapon
    /// branch. The level is set to 1 before GenerateItem, because that level is what picks the item
    /// record.
    /// </summary>
    public KItem GetRandomItem()
    {
        KItem                   randomItem          = null;

        eITEM_CLASS             itemClass           = eITEM_CLASS.SET;
        eITEM_TYPE              itemType            = eITEM_TYPE.WEAPON;        

        switch(itemType)
        {
            case eITEM_TYPE.WEAPON:     randomItem = new KWeaponItem();     break;
            case eITEM_TYPE.ARMOR:      randomItem = new KArmorItem();      break;
            case eITEM_TYPE.HELMET:     randomItem = new KArmorItem();      break;
            case eITEM_TYPE.BOOTS:      randomItem = new KArmorItem();      break;
            case eITEM_TYPE.GLOVES:     randomItem = new KArmorItem();      break;

            case eITEM_TYPE.NECKLACE:   randomItem = new KAccessoryItem();  break;
            case eITEM_TYPE.EARRING:    randomItem = new KAccessoryItem();  break;
            case eITEM_TYPE.RING:       randomItem = new KAccessoryItem();  break;
                                        
            case eITEM_TYPE.CONSUMABLE: randomItem = new KConsumableItem(); break;
        }

        randomItem.m_ID     = GetUniqueID();                       
        randomItem.m_class  = itemClass;                    
        randomItem.m_type   = itemType;
        randomItem.m_level  = 1;

        GenerateItem(itemClass, itemType, ref randomItem);

        return randomItem;        
    }

    /// <summary>
    /// Picks a record matching class, type and the item's current level, so m_level must be set
    /// first. The record's options are then added to the item according to the class, and every
    /// option on the item is applied at the end. Classes other than RARE, LEGEND and SET get no new
    /// options but still reach the apply loop.
    /// </summary>
    public void GenerateItem(eITEM_CLASS itemClass, eITEM_TYPE itemType, ref KItem item)
    {
        KItemData   itemData    = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomItemData(itemClass, itemType, item.m_level);

        item.InitItem(itemData);

        item.m_identify     = true;
        item.m_index        = itemData.m_index;                     
        item.m_requireLevel = itemData.m_requireLevel;

        switch(itemClass)
        {
            case eITEM_CLASS.RARE:
                {
                    // Unity's integer Range excludes the upper bound, so each half gets 1 to 3
                    // options.
                    int                 optionCount1    = UnityEngine.Random.Range(1, 4);
                    int                 optionCount2    = UnityEngine.Random.Range(1, 4);
                    List<KOptionData>   options1        = new List<KOptionData>();
                    List<KOptionData>   options2        = new List<KOptionData>();

                    GetRandomOption(itemType, optionCount1, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref options1, ref item.m_options);
                    // The second call sees the options added by the first through item.m_options,
                    // so the two halves never share an option type.
                    GetRandomOption(itemType, optionCount2, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref options2, ref item.m_options);

                    //옵션 이름
                    item.m_title = KString.Format("{0} {1}", options1[0].m_name, options2[0].m_name);
                }
                break;

            case eITEM_CLASS.LEGEND:
            case eITEM_CLASS.SET:
                {
                    //Generate Fix Options
                    {
                        // Fixed options listed in the item record are added before the random
                        // ones. GetRandomOption then excludes their types from the random pool.
                        if(itemData.m_options != null)
                        {
                            for (int i = 0; i < itemData.m_options.Count; ++i)
                            {
                                int         optionID         = itemData.m_options[i];
                                KOptionData optionData      = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionID);
                                KOption     option          = null;

                                KOptionGenerator.GenerateOption(optionData.m_type, out option);

                                if(option != null)
                                {
                                    option.m_index = optionData.m_index;

                                    // Two values per option, each rounded up from a roll between
                                    // the data's min and max for that slot. For example, a roll of
                                    // 4.1 in 3.2–7 stores 5.
                                    option.m_values.Add(Mathf.CeilToInt(UnityEngine.Random.Range(optionData.m_min[0], optionData.m_max[0])));
                                    option.m_values.Add(Mathf.CeilToInt(UnityEngine.Random.Range(optionData.m_min[1], optionData.m_max[1])));

                                    item.m_options.Add(option);
                                }
                            }
                        }
                    }

                    //Generate Random Options
                    {
                        // 레전더리는 옵션이 5개이기 때문에, 무조건 반으로 나누다 보면 옵션이 3개가 되서 전설급이 나오지 않는 이슈 임시처리.
                        bool                isDiv       = ((0 == itemData.m_optionCount % 2) == false);
                        // Odd counts split with the larger half first; for 5, CeilToInt(2.5) gives
                        // 3 and 5 - 3 gives 2. Even counts split equally, so 4 gives 2 and 2.
                        int                 optionCount1;
                        int                 optionCount2;

                        if( isDiv)
                        {
                            optionCount1 = Mathf.CeilToInt(itemData.m_optionCount / 2.0f);
                            optionCount2 = itemData.m_optionCount - optionCount1;
                        }
                        else
                        {
                            optionCount1 = optionCount2 = itemData.m_optionCount / 2;
                        }

                        //random option
                        List<KOptionData>   options1    = new List<KOptionData>();
                        List<KOptionData>   options2    = new List<KOptionData>();

                        GetRandomOption(itemType, optionCount1, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref options1, ref item.m_options);
                        GetRandomOption(itemType, optionCount2, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref options2, ref item.m_options);

                        //옵션 이름
                        item.m_title = itemData.m_name;
                    }            
                }
                break;
        }

        //Option Apply
        {
            // Init runs before Apply for each option. Fixed, random and any options the item
            // already had are all applied here.
            for (int i = 0; i < item.m_options.Count; ++i)
            {
                item.m_options[i].Init(null, itemData, item);                
                item.m_options[i].Apply();        
            }
        }
    }

    /// <summary>
    /// Returns null when no consumable record exists for the index. Otherwise it builds an
    /// identified, unlocked NORMAL consumable with the given stack count.
    /// </summary>
    public KItem GetConsumableItem(int index, int count)
    {
        KItemData   itemData    = KMonoSingletonGeneratable<KDataManager>.Instance.GetConsumableItemData(index);

        if (itemData == null)
        {
            return null;
        }

        KItem item = new KConsumableItem();

        item.m_ID = GetUniqueID();
        item.m_index = itemData.m_index;
        item.m_type = eITEM_TYPE.CONSUMABLE;
        item.m_class = eITEM_CLASS.NORMAL;
        item.m_count = count;
        item.m_identify = true;
        item.m_isLock = false;

        item.InitItem(itemData);

        return item;
    }

    /// <summary>
    /// Builds an unidentified item shell from a drop record, so the record must exist for the
    /// index. For consumables, m_index is the record's item index and the item stays identified,
    /// because m_identify is recomputed from the type below. Equipment gets no m_index here.
    /// </summary>
    public KItem AcquireItem(int index, eITEM_CLASS itemClass)
    {
        KDropItemData   itemData    = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByIndex(index);
        KItem           item        = null;

        switch(itemData.m_type)
        {
            case eITEM_TYPE.WEAPON:  item    = new KWeaponItem();    break;

            case eITEM_TYPE.ARMOR:
            case eITEM_TYPE.HELMET:
            case eITEM_TYPE.BOOTS:
            case eITEM_TYPE.GLOVES:  item    = new KArmorItem();     break;

            case eITEM_TYPE.NECKLACE:
            case eITEM_TYPE.EARRING:
            case eITEM_TYPE.RING:    item    = new KAccessoryItem(); break;

            case eITEM_TYPE.CONSUMABLE:
                {
                    item            = new KConsumableItem();
                    item.m_index    = itemData.m_itemIndex;
                    item.m_identify = true;
                }
                break;
        }

        item.m_ID               = GetUniqueID();      
        item.m_type             = itemData.m_type;
        item.m_class            = itemClass;
        // Fixed placeholder title used until the item is generated.
        item.m_title            = "알 수 없음";
        item.m_identify         = (itemData.m_type == eITEM_TYPE.CONSUMABLE);
        item.m_equiped          = false;
        item.m_isLock           = false;
        // Records the floor where the champion picked the item up.
        item.m_acquireFloorNumber = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;

        // A class-specific prefix is added to the record name; NORMAL items keep whatever
        // m_typeName they already had.
        switch(item.m_class)
        {
            case eITEM_CLASS.RARE:      item.m_typeName = KString.Format("희귀 {0}", itemData.m_name);          break;
            case eITEM_CLASS.LEGEND:    item.m_typeName = KString.Format("전설 {0}", itemData.m_name);          break;
            case eITEM_CLASS.SET:       item.m_typeName = KString.Format("세트 {0}", itemData.m_name);          break;
        }

        return item;
    }

    public void MoneyDrop(Vector3 pos, int money, bool isSound = true)
    {
        KChampion   champion    = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

        // The champion's gold bonus is added to the base amount through KUtil.GetPercentValue
        // before the pickup is spawned.
        money += KUtil.GetPercentValue(money, champion.Ablility.m_goldBonus);

        // The pickup spawns half a unit above the given position.
        Vector3         position    = new Vector3(pos.x, pos.y + 0.5f, pos.z);
        KDropMoney      dropMoney   = KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropMoney(position, money);

        if(isSound)
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
        }
    }

    /// <summary>
    /// Unless onlyDrop is set, the loot roll can end the call early. The chance is the configured
    /// drop rate plus a luck-based bonus from KUtil.GetPercentValue, and the drop happens only when
    /// the roll in [0, 100] is at or below that chance. legendDrop forces the LEGEND class and asks
    /// for a legend-eligible drop record.
    /// </summary>
    public void ItemDrop(Vector3 pos, bool onlyDrop = false, bool legendDrop = false)
    {
        if(onlyDrop == false)
        {
            float   randomPer   = UnityEngine.Random.Range(0.0f, 100.0f);
            float   myDropRate  = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_itemDropRate + KUtil.GetPercentValue(KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_itemDropRate, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_luck);

            if(myDropRate < randomPer)
            {
                return;
            }
        }

        eITEM_CLASS     dropItemClass;
        KDropItemData   dropItemData;

        if(legendDrop)
        {
            dropItemClass   = eITEM_CLASS.LEGEND;
            dropItemData    = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(true);
        }
        else
        {
            dropItemClass   = GetRandomItemClass();
            dropItemData    = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(false);

            // Consumables are always downgraded to NORMAL, whatever class was rolled.
            if(dropItemData.m_type == eITEM_TYPE.CONSUMABLE)
            {
                dropItemClass = eITEM_CLASS.NORMAL;
            }
        }

        ItemDrop(pos, dropItemData.m_index, dropItemClass);
    }

    /// <summary>
    /// Spawns the pickup and stamps it with the record index, class and the champion's current
    /// level. It then attaches a shine effect rooted at the "root" node and raised 0.2 units.
    /// NORMAL and RARE share the rare effect and sound, and SET uses its own effect with the legend
    /// sound. Other classes get neither.
    /// </summary>
    public void ItemDrop(Vector3 pos, int dropItemindex, eITEM_CLASS itemClass, bool isSound = true, bool fake = false)
    {        
        Vector3     position    = new Vector3(pos.x, pos.y + 0.5f, pos.z);
        KDropItem   dropItem    = KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropItem(dropItemindex, position, fake);

        dropItem.SetItemInfo(dropItemindex, itemClass, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);

        switch(itemClass)
        {
            case eITEM_CLASS.NORMAL:
            case eITEM_CLASS.RARE:
                KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(dropItem.gameObject, "vfx/kvfx_shinyitem_rare", "root", new Vector3(0.0f, 0.2f, 0.0f), 1.0f, 1.0f, 0.0f, true);

                if(isSound)
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_rare");
                }
                break;

            case eITEM_CLASS.LEGEND:
                KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(dropItem.gameObject, "vfx/kvfx_shinyitem_legend", "root", new Vector3(0.0f, 0.2f, 0.0f), 1.0f, 1.0f, 0.0f, true);

                if(isSound)
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
                }
                break;

            case eITEM_CLASS.SET:
                KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(dropItem.gameObject, "vfx/kvfx_shinyitem_set", "root", new Vector3(0.0f, 0.2f, 0.0f), 1.0f, 1.0f, 0.0f, true);

                if(isSound)
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
                }
                break;
        }
    }

    /// <summary>
    /// Only WEAPON records get a KWeaponItem; every other type becomes a plain KItem. The result is
    /// an unidentified shell whose class comes from GetRandomItemClass.
    /// </summary>
    public KItem GetRandomDropItem()
    {
        KChampionInfo       championInfo            = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        KDropItemData       dropItemData            = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(false);
        KItem               resultItem              = null;

        switch(dropItemData.m_type)
        {
            case eITEM_TYPE.WEAPON:     resultItem  = new KWeaponItem();    break;

            default:                    resultItem  = new KItem();          break;
        }

        resultItem.m_ID            = GetUniqueID();        
        resultItem.m_class         = GetRandomItemClass();
        resultItem.m_title         = "알 수 없음";
        resultItem.m_identify      = false;
        resultItem.m_equiped       = false;
        resultItem.m_isLock        = false;

        return resultItem;
    }

    /// <summary>
    /// Appends up to count new options to myOptions, and the chosen option data to options. The
    /// candidate types are those whose first table entry allows the item type in m_possibleClass.
    /// Types already present on myOptions are removed, and each pick is removed as well, so no type
    /// repeats. The loop stops early once no candidate types remain.
    /// </summary>
    private void GetRandomOption(eITEM_TYPE type, int count, ref Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>> optionTable, ref List<KOptionData> options, ref List<KOption> myOptions)
    {
        List<eOPTION_TYPE>      optionsTypeList     = new List<eOPTION_TYPE>();
        Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>>.Enumerator optionTypeEnum = optionTable.GetEnumerator();

        while(optionTypeEnum.MoveNext())
        {
            Dictionary<int, KOptionData>.Enumerator     optionEnum  = optionTypeEnum.Current.Value.GetEnumerator();
            // Only the first entry of each type's table is checked, so every entry of a type is
            // treated as sharing its eligibility.
            optionEnum.MoveNext();

            if(optionEnum.Current.Value.m_possibleClass[(int)type])
            {
                optionsTypeList.Add(optionTypeEnum.Current.Key);                
            }
        }

        for(int i = 0; i < myOptions.Count; ++i)
        {
            KOption     option      = myOptions[i];
            KOptionData optionData  = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);

            // The existing option's type is found by looking up its data by m_index, so every
            // option on the item needs a valid index.
            optionsTypeList.Remove(optionData.m_type);
        }        

        for(int i = 0; i < count; ++i)
        {
            if(optionsTypeList.Count == 0)
            {
                break;
            }

            //Ramdom Option Type
            int                             randomIndex         = UnityEngine.Random.Range(0, optionsTypeList.Count);
            eOPTION_TYPE                    optionType          = optionsTypeList[randomIndex];
            optionsTypeList.RemoveAt(randomIndex);

            //Random Option
            randomIndex = UnityEngine.Random.Range(0, optionTable[optionType].Count);

            // Dictionaries have no positional access, so the enumerator is walked while counting
            // to reach the randomly chosen position.
            Dictionary<int, KOptionData>.Enumerator optionEnum          = optionTable[optionType].GetEnumerator();
            int                             optionEnumIndex     = 0;
            KOptionData                     optionData          = null;

            while(optionEnum.MoveNext())
            {
                if(optionEnumIndex == randomIndex)
                {
                    optionData = optionEnum.Current.Value;
                }

                ++optionEnumIndex;
            }

            // The data is recorded even if no KOption instance is created for the type; the RARE
            // title reads the first entry of each list.
            options.Add(optionData);

            //Generate Option
            KOption     option  = null;
            
            KOptionGenerator.GenerateOption(optionType, out option);

            if (option != null)
            {
                option.m_index  = optionData.m_index;
                
                // Option objects may come without a value list; one is created so the two rolled
                // slots can be appended.
                if(option.m_values == null)
                {
                    option.m_values = new List<float>();
                }

                option.m_values.Add(Mathf.CeilToInt(UnityEngine.Random.Range(optionData.m_min[0], optionData.m_max[0])));
                option.m_values.Add(Mathf.CeilToInt(UnityEngine.Random.Range(optionData.m_min[1], optionData.m_max[1])));

                myOptions.Add(option);
            }            
        }
    }    

    /// <summary>
    /// Reads the stored counter with "0" as the default, increments it, writes it back and returns
    /// it, so the first ID is 1. A stored "41" returns 42 and leaves "42" stored.
    /// </summary>
    public ulong GetUniqueID()
    {
        string       temp    = PlayerPrefs.GetString(ITEM_GENERATOR_KEY, "0");
        m_uniqueID	         = ulong.Parse(temp);
        ++m_uniqueID;
        PlayerPrefs.SetString(ITEM_GENERATOR_KEY, m_uniqueID.ToString());
        return m_uniqueID;
    }
}
