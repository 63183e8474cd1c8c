/*
 * Shows one item's details in a panel and sends the player's item actions to the server. Init must
 * run first: it finds the child widgets by name and hides the buttons, the difference label and
 * the line. SetItem then stores the item, removes its ID through KIOSystem.RemoveNewItem and fills
 * the panel through UpdateItemInfo. UpdateItemInfo builds the texts from the data tables and picks
 * the buttons from the item's equipped state and type. UpdateCompairAbility equips the item on a
 * copy of the champion and prints the stat changes. The click handlers read m_item and call
 * KNetwork requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class KItemUI : MonoBehaviour {

    /// <summary>
    /// Set by SetItem. UpdateItemInfo, UpdateCompairAbility and most click handlers read it, so
    /// SetItem must run before any of them.
    /// </summary>
    private KItem	m_item;

    private UILabel m_title;
    private UILabel m_name;
    private UITexture m_image;
    private UISprite m_grade;
    private UISprite m_gradeBack;

    private UILabel m_coreAbility;
    private UILabel m_labItemAbility;
    private UILabel m_options;
    private UILabel m_labDifference;
    private GameObject m_gpLine;
    private UILabel m_level;

    private UIButton m_btn1;
    private UIButton m_btn2;
    private UIButton m_btn3;
    private UIButton m_btn4;

    private UILabel m_labGoldPrice;

    /// <summary>
    /// Rebuilt from scratch on every UpdateCompairAbility call and used only there.
    /// </summary>
    private KCharacterInfo m_compariInfo;

    const int GoldCost			= 100;
    const int EnchantStoneCost	= 1;

    /// <summary>
    /// Every widget is looked up by child name, so renaming a child in the prefab leaves its field
    /// null and breaks later calls.
    /// </summary>
    public void Init()
    {
        m_title			= KUtil.FindComponentByName<UILabel>( gameObject, "title" );
        m_name			= KUtil.FindComponentByName<UILabel>( gameObject, "name" );
        m_image			= KUtil.FindComponentByName<UITexture>( gameObject, "item_img" );
        m_grade			= KUtil.FindComponentByName<UISprite>( gameObject, "img_bg" );
        m_gradeBack		= KUtil.FindComponentByName<UISprite>( gameObject, "item_back" );

        m_coreAbility	= KUtil.FindComponentByName<UILabel>( gameObject, "base_desc" );
        m_labItemAbility= KUtil.FindComponentByName<UILabel>( gameObject, "item_desc" );
        m_options		= KUtil.FindComponentByName<UILabel>( gameObject, "option_desc" );
        m_labDifference	= KUtil.FindComponentByName<UILabel>( gameObject, "difference" );
        m_gpLine        = KUtil.FindGameObjectByName(gameObject, "line" );
        m_level			= KUtil.FindComponentByName<UILabel>( gameObject, "item_level" );

        m_btn1			= KUtil.FindComponentByName<UIButton>( gameObject, "btn_1" );
        m_btn2			= KUtil.FindComponentByName<UIButton>( gameObject, "btn_2" );
        m_btn3			= KUtil.FindComponentByName<UIButton>( gameObject, "btn_3" );
        m_btn4			= KUtil.FindComponentByName<UIButton>( gameObject, "btn_4" );

        // Searched under the third button rather than the whole panel, so the price label has to
        // be a child of that button.
        m_labGoldPrice	= KUtil.FindComponentByName<UILabel>(m_btn3.gameObject, "gold_price" );


        // All four buttons start hidden. UpdateItemInfo turns on only the ones that apply to the
        // item.
        m_btn1.gameObject.SetActive(false);
        m_btn2.gameObject.SetActive(false);
        m_btn3.gameObject.SetActive(false);
        m_btn4.gameObject.SetActive(false);

        m_labDifference.gameObject.SetActive(false);
        m_gpLine.SetActive(false);

        m_options.color = Color.white;
    }

    public void SetItem( KItem item )
    {
        m_item = item;
        // The item's ID is removed from KIOSystem's new-item list as soon as the item is shown.
        KMonoSingletonGeneratable<KIOSystem>.Instance.RemoveNewItem(m_item.m_ID);

        UpdateItemInfo(false);
    }

    public void UpdateItemInfo( bool compairAbility = false )
    {
        // The colour comes from the item instance's class. The class name and the grade sprites
        // below use the data table's class instead.
        Color color = KItem.GetItemColor( m_item.m_class );
        KItemData kItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);

        // The item is initialised from its table row on every refresh, before the description
        // getters below read it.
        m_item.InitItem(kItemData);

        KDropItemData kDropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(kItemData.m_type);

        // An item with no options is shown in white with the NORMAL class name, whatever its table
        // class. The grade sprites still follow the table class.
        if( 0 == m_item.m_options.Count )
        {
            m_title.color = m_name.color = Color.white;
            m_title.text = kItemData.m_name;
            m_name.text = KString.Format("{0} {1}",
                KItem.GetItemClassName(eITEM_CLASS.NORMAL),
                kDropItemData.m_name
                );
        }
        else
        {
            m_title.text = kItemData.m_name;
            m_title.color = m_name.color = color;
            m_name.text = KString.Format("{0} {1}",
                KItem.GetItemClassName(kItemData.m_class),
                kDropItemData.m_name
                );
        }

        string gradeBack, grade;
        KItem.GetSpriteNameByClass(kItemData.m_class, out gradeBack, out grade);

        m_grade.spriteName = grade;
        m_gradeBack.spriteName = gradeBack;

        // The icon is loaded from Resources at texture/icon/<m_image>. The as-cast gives null if
        // the loaded asset is not a Texture.
        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", kItemData.m_image)) as Texture;

        m_coreAbility.text = m_item.GetDescription();
        m_labItemAbility.text = m_item.GetItemDescription();
        m_options.text = m_item.GetOptionDescription();

        // A set index of 0 means the item belongs to no set, so no set lines are added.
        if (kItemData.m_setIndex != 0)
        {

            KItemSetData setData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(kItemData.m_setIndex);
            m_options.text += KString.Format("\n [00FF56]{0}", setData.m_setName);
           // 장착한 세트 아이템의 갯수를 받아온다
            int setItemCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipSetItemCount(kItemData.m_setIndex, kItemData.m_index);
            // The option at position i applies at i+2 equipped pieces: i=0 is the 2-piece bonus
            // and i=1 the 3-piece. A zero entry is skipped, but the tier number still comes from
            // i, so gaps keep their numbering.
            for ( int i = 0; i < setData.m_setOptions.Length; ++i)
            {
                int optionIndex = setData.m_setOptions[i];

                if (optionIndex == 0) continue;

                // 장착하지 않은 세트옵션은 회색으로 나온다
                if( setItemCount < ( i + 2 ) )
                {
                    // The grey tag goes in before the tier line. With 2 pieces equipped, i=0 (2
                    // pieces) keeps the set colour and i=1 (3 pieces) turns grey.
                    m_options.text += "[7F7F7F]";
                }

                int count = i + 2;
                m_options.text += KString.Format("\n ㆍ {0}세트 : ", count );

                KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);
                // Each comma-separated piece is a format string, filled with the m_min value at
                // the same index, so m_min needs at least as many entries as there are pieces.
                string[] descs = optionData.m_description.Split(',');
                for (int j = 0; j < descs.Length; j++)
                {
                    m_options.text += KString.Format( descs[j], optionData.m_min[j] );
                }
            }

        }

        // The level label is switched back on at every refresh because the consumable branch below
        // hides it.
        m_level.gameObject.SetActive(true);
        m_level.text = KString.Format("{0} 레벨", m_item.m_level );

        // An item that is not equipped gets four actions: equip, sell, grow and extract. An
        // equipped item gets only the grow button. Setting onClick with = replaces the previous
        // handler, so repeated refreshes do not stack handlers.
        if ( false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsEquipedItem(m_item.m_ID) )
        {
            // 장착
            m_btn1.gameObject.SetActive(true);
            UILabel lab = m_btn1.gameObject.GetComponentInChildren<UILabel>();
            lab.text = "장착";
            UIEventListener.Get(m_btn1.gameObject).onClick = OnClickEquip;

            // 판매
            m_btn2.gameObject.SetActive(true);
            lab = m_btn2.gameObject.GetComponentInChildren<UILabel>();
            lab.text = "판매";
            UIEventListener.Get(m_btn2.gameObject).onClick = OnClickSell;

            // 제련
            m_btn3.gameObject.SetActive(true);
            lab = m_btn3.gameObject.GetComponentInChildren<UILabel>();
            lab.text = "제련";
            UIEventListener.Get(m_btn3.gameObject).onClick = OnClickItemGrow;

            // 분해
            m_btn4.gameObject.SetActive(true);
            lab = m_btn4.gameObject.GetComponentInChildren<UILabel>();
            lab.text = "분해";
            UIEventListener.Get(m_btn4.gameObject).onClick = OnClickExtract;
        }
        else
        {
            m_btn3.gameObject.SetActive(true);
            m_btn2.gameObject.SetActive(false);
            m_btn1.gameObject.SetActive(false);
            m_btn4.gameObject.SetActive(false);

            UILabel lab = m_btn3.gameObject.GetComponentInChildren<UILabel>();
            lab.text = "제련";
            UIEventListener.Get(m_btn3.gameObject).onClick = OnClickItemGrow;
        }
        // This runs after the button setup and overrides it for consumables. All buttons, the
        // level and the comparison widgets are hidden, the name becomes the stack count (for
        // example "X 3"), and the table description replaces the option and set text.
        if( kItemData.m_type == eITEM_TYPE.CONSUMABLE )
        {
            m_btn1.gameObject.SetActive(false);
            m_btn2.gameObject.SetActive(false);
            m_btn3.gameObject.SetActive(false);
            m_btn4.gameObject.SetActive(false);

            m_level.gameObject.SetActive(false);

            m_labDifference.gameObject.SetActive(false);
            m_gpLine.SetActive(false);

            m_name.text = KString.Format("X {0}", m_item.m_count);
            m_options.text = kItemData.m_description;
        }
        else
        {
            // The comparison is drawn only when the caller asks for it and the item is not
            // consumable.
            if ( compairAbility )
                UpdateCompairAbility();
        }

        // The grow price depends on the item level and is rewritten at every refresh.
        // OnClickItemGrow checks gold against the same lookup.
        int gold = KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow(m_item.m_level);
        m_labGoldPrice.text = KString.Format("x {0}", gold);
    }

    /// <summary>
    /// Builds a copy of the champion with the current status and all equipped items, then equips
    /// this item into its slot, replacing whatever is there. Each stat change is the copy's value
    /// minus the live champion's value from KActorManager.
    /// </summary>
    public void UpdateCompairAbility()
    {
        m_gpLine.SetActive(true);
        m_labDifference.gameObject.SetActive(true);

        m_compariInfo = null;
        m_compariInfo = new KCharacterInfo();
        m_compariInfo.m_status = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status;
        foreach (KeyValuePair<eITEM_SLOT, KItem> k in KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems)
        {
            KItem item = k.Value;
            // The slot is taken from the item's own m_slotIndex, not from the dictionary key.
            m_compariInfo.Equip((eITEM_SLOT)item.m_slotIndex, item);
        }
        // This must come after the loop, so that this item ends up in its slot instead of the item
        // currently equipped there.
        m_compariInfo.Equip((eITEM_SLOT)m_item.m_slotIndex, m_item);
        m_compariInfo.Init();

        KChampion chp = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

        // DPS is subtracted directly. The other three stats are each cast to int before
        // subtracting, so their changes are between truncated values.
        int dpsDifference			= m_compariInfo.m_ability.DPS - chp.Ablility.DPS;
        int defenseDifference		= (int)m_compariInfo.m_ability.Defense - (int)chp.Ablility.Defense;
        int resistDifference		= (int)m_compariInfo.m_ability.Resist - (int)chp.Ablility.Resist;
        int maxHPDifference			= (int)m_compariInfo.m_ability.m_maxHP - (int)chp.Ablility.m_maxHP;

        m_labDifference.text = "착용시 능력 변화:\n";

        // Zero is printed with a plus sign in the default colour, a gain in green with a plus
        // sign, and a loss in red, where the minus sign comes from the number itself (-5 prints as
        // -5). The leading [-] ends the previous line's colour.
        if (dpsDifference == 0) {				m_labDifference.text += KString.Format( "[-]  전투력  +{0}\n", dpsDifference );
        } else if (dpsDifference > 0) {			m_labDifference.text += KString.Format( "[-]  전투력  [00FF00]+{0}\n", dpsDifference );
        } else {								m_labDifference.text += KString.Format( "[-]  전투력  [FF5555]{0}\n", dpsDifference );
        }

        if (defenseDifference == 0) {			m_labDifference.text += KString.Format( "[-]  방어력  +{0}\n", defenseDifference );
        } else if (defenseDifference > 0) {		m_labDifference.text += KString.Format( "[-]  방어력  [00FF00]+{0}\n", defenseDifference );
        } else {								m_labDifference.text += KString.Format( "[-]  방어력  [FF5555]{0}\n", defenseDifference );
        }

        if (resistDifference == 0) {			m_labDifference.text += KString.Format( "[-]  저항력  +{0}\n", resistDifference );
        } else if (resistDifference > 0) {		m_labDifference.text += KString.Format( "[-]  저항력  [00FF00]+{0}\n", resistDifference );
        } else {								m_labDifference.text += KString.Format( "[-]  저항력  [FF5555]{0}\n", resistDifference );
        }

        // Same three-way colouring as above, for max HP.
        if (maxHPDifference == 0) {				m_labDifference.text += KString.Format( "[-]  체력  +{0}\n", maxHPDifference );
        } else if (maxHPDifference > 0) {		m_labDifference.text += KString.Format( "[-]  체력  [00FF00]+{0}\n", maxHPDifference );
        } else {								m_labDifference.text += KString.Format( "[-]  체력  [FF5555]{0}\n", maxHPDifference );
        }
    }

    private void OnClickRelease( GameObject go )
    {
    }

    /// <summary>
    /// Sends the champion's ID together with the item ID. The panel is not changed here.
    /// </summary>
    private void OnClickEquip( GameObject go )
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EQUIP(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_ID, m_item.m_ID);
    }

    private void OnClickSell( GameObject go )
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(m_item.m_ID);
    }

    /// <summary>
    /// Two checks run in order, and the request is sent only if both pass. First the player needs
    /// at least the grow price in gold. Then the item level must be below the champion's cleared
    /// floor: with floor 10 cleared, a level 9 item may grow and a level 10 item is refused.
    /// </summary>
    private void OnClickItemGrow(GameObject go)
    {
        int gold = KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow(m_item.m_level);

        if (KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < gold)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "골드가 부족합니다.", null, null, false);
            return;
        }

        if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber <= m_item.m_level )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "클리어 한 층 이상은 강화 할 수 없습니다.", null, null, false);
            return;
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(m_item.m_ID);
    }

    /// <summary>
    /// The extract request takes a list of IDs, so this single item is sent as a one-element list.
    /// </summary>
    private void OnClickExtract(GameObject go)
    {
        List<ulong> list = new List<ulong>();
        list.Add(m_item.m_ID);
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(list);
    }

    private void OnClickRemove(GameObject go)
    {
        // Uses the selection ID stored in KMy, not m_item, so it acts on whatever KMy has
        // selected.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_REMOVE(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
    }
}
