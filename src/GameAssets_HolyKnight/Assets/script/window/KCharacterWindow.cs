/*
 * Drives the character screen: a 3D mannequin drawn into a render texture, stat and mastery
 * readouts, equipped-item slots, and a paged, category-sorted warehouse grid with sell, identify
 * and extract selection modes. Init finds every widget, builds the item cells and the off-screen
 * camera, and snapshots the champion's base stats. UpdateWindow refreshes everything and, through
 * SetCategory, rebuilds the sorted warehouse list before UpdateWarehouse lays out the current
 * page. The three mode toggles share one selection dictionary. Stat points spent here change only
 * local data until Release sends the difference from the snapshot to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PelveVio;


public class KCharacterWindow : KWindow
{

    /// <summary>
    /// World position of the off-screen render-texture camera; CreateRtt places the mannequin 4
    /// units ahead of it, with y forced to 0.
    /// </summary>
    const float RTT_POSITION_X = -3000;
    const float RTT_POSITION_Y = 0.8f;
    const float RTT_POSITION_Z = -4;

    /// <summary>
    /// One tab per item category. Init renames each tab to its eITEM_CATEGORY name so OnClickTab
    /// can parse the category back from the clicked object.
    /// </summary>
    UIButton[] m_tabs = new UIButton[4];
    /// <summary>
    /// Warehouse page tabs, found by the scene names "1" to "8"; OnClickSlotTab parses that name
    /// directly as the 1-based page number.
    /// </summary>
    UIButton[] m_slotTabs = new UIButton[8];
    /// <summary>
    /// Expansion purchase buttons. Init renames them "1", "2", … so that OnClickBuyWarehouse can
    /// parse the name as the slot shop index.
    /// </summary>
    UIButton[] m_buyBtns = new UIButton[DEFINE.BUY_WAREHOUSE_MAX_COUNT];

    /// <summary>
    /// UI widget that displays m_rtt, which is what puts the mannequin render on screen.
    /// </summary>
    UITexture m_rttCharacter;
    RenderTexture m_rtt;
    GameObject m_goCamera;
    Camera m_camera;
    
    /// <summary>
    /// Created once by CreateRtt; Release clears the reference after asking KActorManager to remove
    /// the mannequin.
    /// </summary>
    KMannequin m_mannequin;

    // 화면 정보들
    // 능력치
    UILabel m_labSTR;
    UILabel m_labDEX;
    UILabel m_labVIT;
    UILabel m_labINT;

    /// <summary>
    /// Mastery labels, filled by UpdateMastery from GetEnchantLevel for weapon, wear and accessory.
    /// </summary>
    UILabel m_labWeaponMasteryLevel;
    UILabel m_labArmorMasteryLevel;
    UILabel m_labAccessoryMasteryLevel;

    
    /// <summary>
    /// Holds the stat rows that AddStatBar and AddStat create lazily; Init empties it first.
    /// </summary>
    UIGrid m_gridAbility;
    

    /// <summary>
    /// Equip slot anchors keyed by slot value 0 to 7, matching child objects named "0" to "7" under
    /// "equips".
    /// </summary>
    Dictionary<eITEM_SLOT,GameObject> m_goEquips = new Dictionary<eITEM_SLOT,GameObject>();

    /// <summary>
    /// One item cell per equip slot; UpdateEquip hides them all and shows only the slots that hold
    /// an item.
    /// </summary>
    Dictionary<eITEM_SLOT, KItemButton> m_equipItemBtns = new Dictionary<eITEM_SLOT, KItemButton>();
    /// <summary>
    /// One cell per position on a warehouse page; index 0 is the first item of the current page,
    /// not of the whole warehouse.
    /// </summary>
    List<KItemButton> m_warehouseItemBtns = new List<KItemButton>();

    /// <summary>
    /// Items picked in sell, identify or extract mode, keyed by item ID so a second click removes
    /// them; ToggleSelectItem caps the count at 20.
    /// </summary>
    Dictionary<UInt64, KItem> m_selectedItems = new Dictionary<UInt64, KItem>();

    /// <summary>
    /// 1-based page number; UpdateWarehouse shows sorted items starting at (m_page - 1) *
    /// WAREHOUSE_SLOT_MAX_COUNT.
    /// </summary>
    int m_page = 1;
    eITEM_CATEGORY m_currentCategory = eITEM_CATEGORY.NONE;

    /// <summary>
    /// Warehouse items reordered by SetCategory: the chosen category comes first, then the others
    /// in wrapped order.
    /// </summary>
    List<KItem> m_sortWarehouseItems = new List<KItem>();
    
    UIButton m_btnBag;
    GameObject m_goNewBag;

    UIButton m_btnHelp;

    // 창고
    UIToggle m_tglSell;
    UIToggle m_tglIdentify;
    UIToggle m_tglExtract;

    /// <summary>
    /// Shown only while one of the three mode toggles is checked; OnClickWarehouseItem uses its
    /// active state to decide between selecting an item and opening it.
    /// </summary>
    GameObject m_goSelectBox;
    /// <summary>
    /// Set when IdentifySelectedAllItem sends a request and cleared when it finds nothing left or
    /// no required item; exposed through IsIdentifyingAll.
    /// </summary>
    bool m_isIdentifyAll = false;

    GameObject m_goHelp;
    UILabel m_labHelp;

    UILabel m_slotCount;

    // 능력치 포인트 돌아오는 계산을 하지 않고 닫으면 돌아오지 않는 문제가 있어 합쳐 놓는다 저장한다.
    int m_saveSTR = 0;
    /// <summary>
    /// Together with m_saveSTR, these hold the base stats as of Init or the last UpdateSaveStatus
    /// call. Release compares them with the live values and sends only the per-stat difference.
    /// </summary>
    int m_saveDEX = 0;
    int m_saveVIT = 0;
    int m_saveINT = 0;
    int m_saveRemainPoint = 0;


    /// <summary>
    /// Stat rows keyed by their label text, so repeated UpdateAblility calls reuse each row instead
    /// of adding duplicates.
    /// </summary>
    Dictionary<string, GameObject> m_statistics = new Dictionary<string, GameObject>();

    /// <summary>
    /// True while a chain of IdentifySelectedAllItem requests is in progress.
    /// </summary>
    public bool IsIdentifyingAll
    {
        get
        {
            return m_isIdentifyAll;
        }
    }

    /// <summary>
    /// Must run before any update: every later method dereferences the widgets, cells and
    /// dictionaries filled here.
    /// </summary>
    public override bool Init()
    {
        base.Init();

        m_rttCharacter = KUtil.FindComponentByName<UITexture>(gameObject, "rtt");
        m_rttCharacter.gameObject.SetActive(true);
        // The render texture is sized from the UITexture widget; CreateRtt allocates it at four
        // times that size.
        CreateRtt(m_rttCharacter.width, m_rttCharacter.height);
        m_rttCharacter.mainTexture = m_rtt;
        

        // 탭들
        for (eITEM_CATEGORY i = eITEM_CATEGORY.WEAPON; (int)i < 4; ++i)
        {
            // The loop runs from WEAPON up to enum value 3. The value is used as the array index,
            // and the scene tab name is tab{value+1}, e.g. value 0 gives "tab1".
            int index = (int)i;
            m_tabs[index] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", index + 1)); ;
            UIEventListener.Get(m_tabs[index].gameObject).onClick = OnClickTab;
            m_tabs[index].name = i.ToString();
        }

        // 인벤토리
        m_btnBag = KUtil.FindComponentByName<UIButton>(gameObject, "btn_bag");
        UIEventListener.Get(m_btnBag.gameObject).onClick = OnClickBag;
        m_goNewBag = KUtil.FindGameObjectByName(m_btnBag.gameObject, "new_bag");
        m_goNewBag.SetActive(false);

        // 도움말
        m_btnHelp = KUtil.FindComponentByName<UIButton>(gameObject, "btn_help");
        UIEventListener.Get(m_btnHelp.gameObject).onClick = OnClickHelp;

        // Parent that holds both the page tabs and the expansion buttons.
        GameObject go = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot");
        // 창고 확장 슬롯
        for (int i = 0; i < 8; i++)
        {
            int pageNum = i + 1;
            m_slotTabs[i] = KUtil.FindComponentByName<UIButton>(go, pageNum.ToString());
            UIEventListener.Get(m_slotTabs[i].gameObject).onClick = OnClickSlotTab;
        }

        // 창고 확장 버튼
        for (int i = 0; i < DEFINE.BUY_WAREHOUSE_MAX_COUNT; i++)
        {
            // Scene names start at btn_buy_2 while the new names start at "1"; e.g. btn_buy_2
            // becomes "1". UpdateWarehouse relies on button i matching scene number i + 2.
            int buyNum = i + 2;
            m_buyBtns[i] = KUtil.FindComponentByName<UIButton>(go, KString.Format("btn_buy_{0}", buyNum));
            m_buyBtns[i].name = KString.Format("{0}", i +1);
            UIEventListener.Get(m_buyBtns[i].gameObject).onClick = OnClickBuyWarehouse;
        }
        

        // 장착정보
        GameObject goEquipPos = KUtil.FindGameObjectByName(gameObject, "equips");
        // Builds eight equip cells by cloning the shared cell_item prefab; the loop counter
        // doubles as the eITEM_SLOT key.
        for (int i = 0; i < 8; ++i)
        {
            GameObject goPos = KUtil.FindGameObjectByName(goEquipPos, i.ToString());

            m_goEquips.Add((eITEM_SLOT)i, goPos);
            GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton btn = goItem.AddComponent<KItemButton>();
            btn.Init();
            m_equipItemBtns.Add((eITEM_SLOT)i, btn);
            KUtil.AttachNodeIdentity(goPos, goItem);
            UIEventListener.Get(goItem).onClick = OnClickEquipItem;
            goItem.SetActive(true);
        }

        // 능력치
        m_gridAbility = KUtil.FindComponentByName<UIGrid>(gameObject, "ability_grid");
        // Clears any children the prefab brought along, so the grid holds only the rows added by
        // UpdateAblility.
        NGUITools.DestroyChildren(m_gridAbility.transform);

        // 창고 아이템
        GameObject goInventoryPos = KUtil.FindGameObjectByName(gameObject, "warehouse_slots");
        // Builds one page of warehouse cells; items past a page are reached by changing m_page,
        // not by more cells.
        for (int i = 0; i < DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++i)
        {
            GameObject goPos = KUtil.FindGameObjectByName(goInventoryPos, i.ToString());

            GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton btn = goItem.AddComponent<KItemButton>();
            btn.Init();
            m_warehouseItemBtns.Add(btn);
            KUtil.AttachNodeIdentity(goPos, goItem);
            UIEventListener.Get(goItem).onClick = OnClickWarehouseItem;
            goItem.SetActive(true);
        }

        // Hidden at start, which puts warehouse clicks in open/identify mode until a toggle is
        // checked.
        m_goSelectBox = KUtil.FindGameObjectByName(gameObject, "select_box");
        m_goSelectBox.SetActive(false);

        m_tglSell = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_sell");
        // The three toggle handlers uncheck each other, so at most one selection mode is on at a
        // time.
        EventDelegate.Add(m_tglSell.onChange, OnChangeSell);


        m_tglIdentify = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_identify");
        EventDelegate.Add(m_tglIdentify.onChange, OnChangeIdentify);


        m_tglExtract = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_extract");
        EventDelegate.Add(m_tglExtract.onChange, OnChangeExtract);

        m_goHelp = KUtil.FindGameObjectByName(gameObject, "help_bg");
        m_labHelp = KUtil.FindComponentByName<UILabel>(gameObject, "lab_help");

        // Declared here but assigned only in the mastery block below.
        UIButton btnMastery = null;

        // 창고 슬롯정보
        m_slotCount = KUtil.FindComponentByName<UILabel>(gameObject, "slot_count");

        // 숙련도 
        m_labWeaponMasteryLevel = KUtil.FindComponentByName<UILabel>(this.gameObject, "weapon_master");
        m_labArmorMasteryLevel = KUtil.FindComponentByName<UILabel>(this.gameObject, "armor_master");
        m_labAccessoryMasteryLevel = KUtil.FindComponentByName<UILabel>(this.gameObject, "accessory_master");
        btnMastery = KUtil.FindComponentByName<UIButton>(this.gameObject, "btn_mastery");
        UIEventListener.Get(btnMastery.gameObject).onClick = OnClickMastery;

        // 저장
        m_saveSTR = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        m_saveDEX = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        m_saveVIT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        m_saveINT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;
        m_saveRemainPoint = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount;
        // Weapon is the default sort category for the first UpdateWindow.
        m_currentCategory = eITEM_CATEGORY.WEAPON;
        m_isIdentifyAll = false;

        // The help panel starts hidden and is shown only by the mode toggles.
        SetActiveHelp(false);

        return true;
    }

    public override void Complete()
    {
        // Uses the same help id that OnClickHelp opens.
        KMonoSingletonGeneratable<KHelpSystem>.Instance.CheckHelp(4);
    }

    public override void Release()
    {
        // Tear-down follows the order CreateRtt built things in: camera, mannequin, then the
        // render texture, which is released and destroyed before the reference is dropped.
        NGUITools.Destroy(m_goCamera);

        KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();

        m_rttCharacter = null;
        if (m_rtt != null)
        {
            m_rtt.Release();
            UnityEngine.Object.Destroy(m_rtt);
        }
        m_rtt = null;
        m_goCamera = null;
        m_camera = null;

        m_mannequin = null;

        // 포인트 트리거 실행
        if (m_saveSTR != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str ||
            m_saveDEX != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex ||
            m_saveVIT != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit ||
            m_saveINT != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
        {
            // Deltas from the snapshot, e.g. snapshot STR 10 and live STR 13 with the others
            // unchanged sends REQ_STATUS_UP(3, 0, 0, 0). Points spent in OnClickIncreaseStatus
            // reach the server only through this call.
            int addSTR = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str - m_saveSTR;
            int addDEX = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex - m_saveDEX;
            int addVIT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit - m_saveVIT;
            int addINT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int - m_saveINT;
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_STATUS_UP(addSTR, addDEX, addVIT, addINT);
        }

    }

    /// <summary>
    /// SetCategory runs last and reuses m_currentCategory, so the warehouse is re-sorted from fresh
    /// data while keeping the user's chosen tab.
    /// </summary>
    public override void UpdateWindow()
    {
        UpdateMastery();
        UpdateAblility();
        UpdateEquip();
        UpdateItemCount();
        SetCategory(m_currentCategory);
    }

    /// <summary>
    /// Moves the snapshot to the current stats, so Release sends only changes made after this call.
    /// The remaining-point snapshot is not touched here.
    /// </summary>
    public void UpdateSaveStatus()
    {
        m_saveSTR = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        m_saveDEX = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        m_saveVIT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        m_saveINT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;
    }

    /// <summary>
    /// Each label shows the champion's enchant level for one category, formatted as a plain number.
    /// </summary>
    public void UpdateMastery()
    {
        m_labWeaponMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAPON));
        m_labArmorMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAR));
        m_labAccessoryMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.ACCESSORY));

    }

    /// <summary>
    /// Totals add the item bonus from the live champion to the base stat stored in KMy. Rows are
    /// created on first call in this order and only updated afterwards.
    /// </summary>
    public void UpdateAblility()
    {
        int totalSTR = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemSTR + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        int totalDEX = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemDEX + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        int totalVIT = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemVIT + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        int totalINT = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemINT + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;

        KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

        AddStatBar("능력");
        AddStat("힘", KString.FormatSubstring("{0:N}", ".", totalSTR));
        AddStat("활력", KString.FormatSubstring("{0:N}", ".", totalVIT));
        AddStat("지능", KString.FormatSubstring("{0:N}", ".", totalINT));
        AddStatBar("종합");
        AddStat("전투력", KString.FormatSubstring("{0:N}", ".", champion.Ablility.DPS));
        AddStat("방어력", KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.Defense));
        AddStat("저항력", KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.Resist));
        AddStat("체   력", KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.m_maxHP));

        AddStatBar("공격");
        AddStat("데미지", KString.Format("{0} - {1}", (int)champion.Ablility.m_realAttackMinDamage, (int)champion.Ablility.m_realAttackMaxDamage));
        // Percentage is STR_PER_ATTACK times base plus item STR; e.g. a factor of 2 with 25 base
        // and 5 item STR would show 60%.
        AddStat("힘 증가 공격력", KString.Format("{0}%", DEFINE.STR_PER_ATTACK * (champion.ChampionInfo.m_status.m_str + champion.Ablility.m_itemSTR)));
        AddStat("초당 공격 횟수", KString.Format("{0:F2}", champion.Ablility.m_attackSpeed));
        AddStat("공격 속도 증가", KString.Format("{0} %", champion.Ablility.m_addAttackPercent));
        AddStat("치명타 확률", KString.Format("{0} %", (int)champion.Ablility.m_criticalChance));
        AddStat("치명타 피해량", KString.Format("{0} %", (int)champion.Ablility.m_criticalDamage));
        AddStat("휠윈드 피해량", KString.Format("{0} %", (int)champion.Ablility.m_skillDamage));

        AddStatBar("방어");
        AddStat("회피율", KString.Format("{0} %", (int)champion.Ablility.m_dodgeChance));

        AddStatBar("기타");
        // Run speed is shown as a percentage computed by KUtil.GetIncreasePercent from the rate.
        AddStat("이동속도 증가", KString.Format("{0} %", KUtil.GetIncreasePercent(champion.Ablility.m_runSpeedRate)));
        AddStat("추가 경험치", KString.Format("{0} %", (int)champion.Ablility.m_expBonus));
        AddStat("추가 골드", KString.Format("{0} %", (int)champion.Ablility.m_goldBonus));

        // Newly attached rows are laid out by the grid once this flag is set.
        m_gridAbility.repositionNow = true;
    }

    /// <summary>
    /// Returns null when no row with that label exists yet.
    /// </summary>
    GameObject GetStatistic(string name)
    {
        GameObject go = null;
        m_statistics.TryGetValue(name, out go);
        return go;
    }

    /// <summary>
    /// Creates a section header once per label; later calls with the same label do nothing.
    /// </summary>
    void AddStatBar(string name)
    {
        GameObject go = GetStatistic(name);

        if (null == go)
        {
            go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic_bar");
            m_statistics.Add(name, go);

            KUtil.AttachNodeIdentity(m_gridAbility.gameObject, go);

            UILabel text = KUtil.FindComponentByName<UILabel>(go, "text");
            text.text = name;
        }
    }

    /// <summary>
    /// Creates the row on first use and sets its label, then overwrites the value text on every
    /// call.
    /// </summary>
    void AddStat(string name, string stat)
    {
        GameObject go = GetStatistic(name);

        if (null == go)
        {
            go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic");
            m_statistics.Add(name, go);

            KUtil.AttachNodeIdentity(m_gridAbility.gameObject, go);

            UILabel text = KUtil.FindComponentByName<UILabel>(go, "text");
            text.text = name;
        }

        UILabel value = KUtil.FindComponentByName<UILabel>(go, "value");
        value.text = stat;
    }

    /// <summary>
    /// All cells are hidden first, so a slot that became empty since the last refresh does not keep
    /// showing its old item.
    /// </summary>
    void UpdateEquip()
    {
        Dictionary<eITEM_SLOT, KItemButton>.Enumerator iter = m_equipItemBtns.GetEnumerator();
        while(iter.MoveNext())
        {
            iter.Current.Value.gameObject.SetActive(false);
        }

        KChampionInfo champ = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        Dictionary<eITEM_SLOT, KItem>.Enumerator iterE = champ.m_equipItems.GetEnumerator();

        while (iterE.MoveNext())
        {
            KItem item = iterE.Current.Value;

            KItemButton cell = null;
            // Equipped items whose slot has no cell are skipped.
            if (m_equipItemBtns.TryGetValue(iterE.Current.Key, out cell))
            {
                cell.SetItem(item);
                cell.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Buckets the warehouse by category, then concatenates the buckets starting at the chosen one
    /// and wrapping. E.g. category 2 gives the order 2, 3, 0, 1, with warehouse order kept inside
    /// each bucket.
    /// </summary>
    public void SetCategory(eITEM_CATEGORY category)
    {
        m_currentCategory = category;

        // 창고 재 정렬

        List<KItem>[] categorys = new List<KItem>[4];

        for (int i = 0; i < 4; i++)
        {
            categorys[i] = new List<KItem>();
        }


        for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count; i++)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse[i];

            // Item categories must be 0 to 3, since the value indexes the four buckets directly.
            categorys[(int)item.GetCategory()].Add(item);
        }

        m_sortWarehouseItems.Clear();
        
        // Starting index for the wrap; after each bucket it advances and resets to 0 once it
        // reaches 4.
        int index = (int)category;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < categorys[index].Count; j++)
            {
                m_sortWarehouseItems.Add(categorys[index][j]);
            }
            ++index;

            if(index >= 4)
            {
                index = 0;
            }
        }

        // The page number is not reset here, so the user stays on the same page after switching
        // categories.
        UpdateWarehouse();
    }

    /// <summary>
    /// Fills the cells for the current page, applies the mode-specific disable rules, then shows
    /// the page tabs and the one expansion button that fit the unlocked capacity.
    /// </summary>
    public void UpdateWarehouse()
    {
        for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
        {
            m_warehouseItemBtns[i].gameObject.SetActive(false);
        }
        
        // E.g. with 30 slots per page, page 2 starts at sorted index 30 and fills cells 0 to 29
        // from items 30 to 59.
        int start = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
        int count = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

        for (int i = start; i < m_sortWarehouseItems.Count; ++i)
        {

            KItem item = m_sortWarehouseItems[i];

            KItemButton cell = m_warehouseItemBtns[i - start];
            cell.SetItem(item);
            cell.gameObject.SetActive(true);
            // Each cell is re-enabled first, so a disable from a previous mode does not carry
            // over.
            cell.SetDisable(false);
            cell.SetActiveSelected(IsSelectedItem(item));

            // Sell and extract mode disable consumables; identify mode disables consumables and
            // already identified items. With no mode on, every item stays enabled.
            if (m_tglSell.isChecked || m_tglExtract.isChecked)
            {
                if (item.m_type == eITEM_TYPE.CONSUMABLE)
                {
                    cell.SetDisable(true);
                }
            }
            else if (m_tglIdentify.isChecked)
            {
                if (item.m_type == eITEM_TYPE.CONSUMABLE || item.m_identify == true)
                {
                    cell.SetDisable(true);
                }
            }


            // Stops after one page's worth of cells so i - start never passes the last cell.
            --count;
            if (count == 0)
            {
                break;
            }
        }

        // 창고 인벤토리 확장
        int currentPage = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

        for (int i = 0; i < m_slotTabs.Length; i++)
        {
            if (i < currentPage)
            {
                m_slotTabs[i].gameObject.SetActive(true);
            }
            else
            {
                m_slotTabs[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < m_buyBtns.Length; i++)
        {
            int chk = 2 + i;
            // Shows only the button for the next page: button i matches when i equals the unlocked
            // page count minus 1. E.g. 2 pages shows btn_buy_3, renamed "2". Past the last button,
            // none is shown.
            if (chk == currentPage + 1)
            {
                m_buyBtns[i].gameObject.SetActive(true);
            }
            else
            {
                m_buyBtns[i].gameObject.SetActive(false);
            }
        }


        // The new-bag marker on the bag button depends on the champion's inventory, not on the
        // warehouse.
        if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count > 0)
        {
            m_goNewBag.SetActive(true);
        }
        else
        {
            m_goNewBag.SetActive(false);
        }
    }

    void UpdateItemCount()
    {
        int total = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count;
        // Shows the used count against the total warehouse capacity, e.g. "42/60".
        m_slotCount.text = KString.Format("{0}/{1}", total, KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount);
    }

    /// <summary>
    /// Each part is created only when missing, so repeated calls reuse the existing camera, texture
    /// and mannequin.
    /// </summary>
    void CreateRtt(int width, int height)
    {
        if (m_camera == null)
        {
            m_goCamera = new GameObject("rtt camera");
            m_goCamera.transform.position = new Vector3(RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z);
            m_goCamera.transform.rotation = Quaternion.Euler(0, -45, 0);

            m_camera = m_goCamera.AddComponent<Camera>();
            // The camera draws only the RTT layer and clears to fully transparent black, so the
            // UITexture shows the character with nothing behind it.
            m_camera.cullingMask = 1 << LayerMask.NameToLayer("RTT");
            m_camera.clearFlags = CameraClearFlags.Color;
            m_camera.backgroundColor = new Color(0,0,0, 0);
            m_camera.fieldOfView = 30f;
        }

        if (m_rtt == null)
        {
            // Allocated at four times the widget size with a 16-bit depth buffer; e.g. a 200x300
            // widget gives an 800x1200 texture.
            int rttWidth = width * 4;
            int rttHeight = height * 4;
            const int depth = 16;

            m_rtt = new RenderTexture(rttWidth, rttHeight, depth, RenderTextureFormat.Default);

            m_camera.targetTexture = m_rtt;
            // One immediate render so the texture holds an image before the first regular frame.
            m_camera.Render();
        }

        if (m_mannequin == null)
        {
            // 마네킨 위치 지정
            Vector3 mannequinPos = m_camera.transform.position + m_camera.transform.forward * 4f;
            mannequinPos.y = 0;
            m_mannequin = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMannequin(mannequinPos, Quaternion.Euler(0, 135, 0));
            m_mannequin.Avatar.SetAnimation("stand", true, 1f,0.08f,false);
        }
    }

    // 선택 아이템 - 분해/판매
    public void ClearAllSelectedItem()
    {
        // Clears both the data and the highlight on every cell of the current page.
        m_selectedItems.Clear();
        for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
        {
            KItemButton cell = m_warehouseItemBtns[i];
            cell.SetActiveSelected(false);
        }
    }

    /// <summary>
    /// Membership is by item ID, so a refreshed KItem object for the same item still counts as
    /// selected.
    /// </summary>
    bool IsSelectedItem(KItem item)
    {
        KItem selected = null;
        return m_selectedItems.TryGetValue(item.m_ID, out selected);
    }

    /// <summary>
    /// A second click on a selected item removes it. Adding stops with a message once 20 items are
    /// held, and the item is not added.
    /// </summary>
    void ToggleSelectItem(KItem item)
    {
        KItem selected = null;
        if (m_selectedItems.TryGetValue(item.m_ID, out selected))
        {
            m_selectedItems.Remove(item.m_ID);
        }
        else
        {
            int max_count = 20;

            if (max_count == m_selectedItems.Count)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "선택은 20개로 제한됩니다.", null, null);
                return;
            }

            m_selectedItems.Add(item.m_ID, item);
        }
    }


    /// <summary>
    /// Text is applied only when showing; hiding leaves the previous text on the label.
    /// </summary>
    void SetActiveHelp(bool active, string text = "")
    {
        if (active)
        {
            m_goHelp.SetActive(true);
            m_labHelp.text = text;
        }
        else
        {
            m_goHelp.SetActive(false);
        }
    }


    public void OnClickTab(GameObject go)
    {
        // Parses the enum name that Init gave the tab.
        eITEM_CATEGORY ergo = (eITEM_CATEGORY)Enum.Parse(typeof(eITEM_CATEGORY), go.name);

        SetCategory(ergo);
    }

    public void OnClickEquipItem(GameObject go)
    {
        KItemButton cell = go.GetComponent<KItemButton>();

        // The clicked item's ID is stored in KMy, then the item window is created and shown for
        // that equipped item.
        KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = cell.m_item.m_ID;

        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
        KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleEquipItem(cell.m_item);
    }

    public void OnClickWarehouseItem(GameObject go)
    {
        KItemButton cell = go.GetComponent<KItemButton>();
        KItem item = cell.m_item;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");


        // With a mode toggle on, a click only toggles selection, and blocked cells ignore it.
        // Otherwise the click opens or identifies the item.
        if (m_goSelectBox.activeSelf)
        {
            if (cell.IsBlock())
            {
                return;
            }

            ToggleSelectItem(item);
            cell.SetActiveSelected(IsSelectedItem(item));
        }
        else
        {
            KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = item.m_ID;
            if (item.m_identify == false)
            {
                // 미감정
                if (item.m_index == 8) //주문서
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC();
                }
                else
                {
                    KItem data = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);

                    if (data == null)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "감정서가 부족합니다.", null, null);
                    }
                    else
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, "알  림", "아이템을 감정하시겠습니까?", (GameObject sender) =>
                        {
                            // Req
                            IdentifyItemTask task = new IdentifyItemTask(item.m_ID);
                            task.Start();
                        }, null);
                    }
                }
            }
            else
            {
                if (item.m_index == 8) // 주문서
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC();
                }
                else
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
                    KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem();
                }
            }
        }
    }

    public void OnClickHelp(GameObject go)
    {
        KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelp(4);
    }

    public void OnClickBag(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIInventory();
    }

    /// <summary>
    /// The button name set in Init is the slot shop index, and its price is shown in the
    /// confirmation box.
    /// </summary>
    public void OnClickBuyWarehouse(GameObject go)
    {
        int index = int.Parse(go.name);
        KSlotShopData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(index);

        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL, "알  림",
            "보관함을 확장 하시겠습니까?","diamond_0004",
            data.m_price, (GameObject sender) =>
        {
            // Diamonds are checked when the user confirms, not when the box opens; on a shortfall
            // only a message is shown and no request is sent.
            if(KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond < data.m_price)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
                    "알  림", "재화가 부족합니다.", null, null);
                return;
            }

            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_WAREHOUSE(index);
           
        }, null);
    }


    public void OnClickSlotTab(GameObject go)
    {
        // Only the page changes; the sorted list is reused without re-sorting.
        m_page = int.Parse(go.name);
        UpdateWarehouse();
    }

    /// <summary>
    /// Spends one point locally and raises the matching base stat from the button name. The
    /// champion is reapplied and the readouts refreshed, but the server hears of it only when
    /// Release sends the deltas.
    /// </summary>
    public void OnClickIncreaseStatus(GameObject go)
    {
        // Needs at least one remaining point; at zero the click does nothing.
        if (1 > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount)
        {
            return;
        }

        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount--;

        switch (go.name)
        {
            case "btn_str":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str++;
                break;
            case "btn_dex":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex++;
                break;
            case "btn_vit":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit++;
                break;
            case "btn_int":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int++;
                break;
        }

        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();

        UpdateMastery();
        UpdateAblility();
    }

    public void OnClickResetStatPoint(GameObject go)
    {
        // Stats already equal to the champion's base data count as already reset, and only a
        // message is shown.
        KChampData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

        if (data.m_str == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str
            && data.m_dex == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex
            && data.m_vit == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit
            && data.m_int == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "이미 스탯이 초기화 되어있습니다.", null, null);
            return;
        }

        // The confirmation shows a cost read from config; the reset itself is a server request,
        // made only after confirmation.
        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL, "알  림", "스탯을 초기화 하시겠습니까?",
            "diamond_0004", KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont, (GameObject sender) =>
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_INIT_STATUS();
            }, null);

    }

    /// <summary>
    /// Sends one identify request per call, taking the first entry the enumerator yields and
    /// removing it. Repeating the call until it returns false works through the selection, and
    /// input stays blocked while requests are in flight.
    /// </summary>
    public bool IdentifySelectedAllItem()
    {

        KItem data = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);

        // Without an item of index 900005 the whole selection is dropped, input is unblocked and
        // the flag is cleared.
        if (data == null)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "감정서가 부족합니다.", null, null);
            KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
            m_isIdentifyAll = false;
            ClearAllSelectedItem();

            return false;
        }

        // An empty selection ends the chain: input is unblocked and the flag is cleared.
        if (m_selectedItems.Count < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
            m_isIdentifyAll = false;
            return false;
        }

        Dictionary<UInt64, KItem>.Enumerator iter = m_selectedItems.GetEnumerator();
        iter.MoveNext();
        UInt64 id = iter.Current.Value.m_ID;
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_IDENTITY(id);
        m_selectedItems.Remove(id);

        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
        m_isIdentifyAll = true;
        return true;
    }

    /// <summary>
    /// Checking clears the selection before unchecking the other toggles. Their handlers can then
    /// run their unchecked branch, which finds nothing selected and so sends no request. Unchecking
    /// sells the selection.
    /// </summary>
    private void OnChangeSell()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        if (m_tglSell.isChecked)
        {
            ClearAllSelectedItem();
            m_tglIdentify.isChecked = false;
            m_tglExtract.isChecked = false;

            // The refresh comes after the other toggles are off, so the disable rules match sell
            // mode.
            UpdateWarehouse();
            m_goSelectBox.SetActive(true);
            SetActiveHelp(true, "[00FF00]판매 [FF9958]할 아이템을 선택 후 판매버튼을 한번 더 누르면 자동 판매 됩니다.");
        }
        else
        {
            // 판매

            UpdateWarehouse();
            m_goSelectBox.SetActive(false);

            SetActiveHelp(false);

            // Consumables are left out of the ID list, and the selection is cleared once the
            // request is sent.
            if (m_selectedItems.Count > 0)
            {
                List<UInt64> itemIDList = new List<ulong>();
                Dictionary<UInt64, KItem>.Enumerator iter = m_selectedItems.GetEnumerator();

                while (iter.MoveNext())
                {
                    KItem item = iter.Current.Value;

                    // 소모품 판매금지
                    if (item.m_type == eITEM_TYPE.CONSUMABLE) continue;

                    itemIDList.Add(item.m_ID);
                }

                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(itemIDList);

                ClearAllSelectedItem();
            }
        }
    }

    /// <summary>
    /// Same flow as sell mode, but unchecking starts the one-at-a-time identify chain instead of a
    /// single bulk request.
    /// </summary>
    private void OnChangeIdentify()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        if (m_tglIdentify.isChecked)
        {
            ClearAllSelectedItem();
            m_tglSell.isChecked = false;
            m_tglExtract.isChecked = false;
            UpdateWarehouse();
            m_goSelectBox.SetActive(true);
            SetActiveHelp(true, "[00FF00]감정 [FF9958]할 아이템을 선택 후 감정버튼을 한번 더 누르면 자동 감정 됩니다.");
        }
        else
        {
            UpdateWarehouse();
            m_goSelectBox.SetActive(false);

            SetActiveHelp(false);

            // 감정
            if (m_selectedItems.Count > 0)
            {
                // Only the first item is requested here; the rest stay in m_selectedItems for
                // later IdentifySelectedAllItem calls.
                IdentifySelectedAllItem();
            }
        }
    }

    void OnClickMastery(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMastery();
    }

    /// <summary>
    /// Same flow as sell mode: checking clears the selection and turns the other modes off, and
    /// unchecking sends the non-consumable selected IDs as one extract request.
    /// </summary>
    private void OnChangeExtract()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        if (m_tglExtract.isChecked)
        {
            ClearAllSelectedItem();
            m_tglSell.isChecked = false;
            m_tglIdentify.isChecked = false;
            UpdateWarehouse();
            m_goSelectBox.SetActive(true);
            SetActiveHelp(true, "[00FF00]분해 [FF9958]할 아이템을 선택 후 분해버튼을 한번 더 누르면 자동 분해 됩니다.");
        }
        else
        {
            UpdateWarehouse();
            m_goSelectBox.SetActive(false);

            SetActiveHelp(false);

            // 분해
            if (m_selectedItems.Count > 0)
            {
                List<UInt64> itemIDList = new List<ulong>();
                Dictionary<UInt64, KItem>.Enumerator iter = m_selectedItems.GetEnumerator();

                while (iter.MoveNext())
                {
                    KItem item = iter.Current.Value;

                    // 소모품 판매금지
                    if (item.m_type == eITEM_TYPE.CONSUMABLE) continue;

                    itemIDList.Add(item.m_ID);
                }

                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(itemIDList);

                ClearAllSelectedItem();
            }
        }
    }
}
