/*
 * Shows the champion's mastery (enchant) level for one equipment category at a time. It also shows
 * the gold and stone cost of the next enchant, the player's own gold and stones, and one cell per
 * equipped item of that category. Init binds three tabs and the enchant button, renaming each tab
 * object to its eITEM_CATEGORY name so OnClickTab can parse the category back from the clicked
 * object. Every tab click and every UpdateWindow rebuilds the view through SetMasteryItemList,
 * using m_currentCategory, which starts at WEAPON. The enchant button checks level and currency
 * locally and leaves the upgrade itself to a network request.
 */
using UnityEngine;
using System.Collections.Generic;

public class KMasteryWindow : KWindow
{
    UIGrid m_grid;
    UILabel m_state;

    UILabel m_labHaveGold;
    UILabel m_labHaveStone;
    UILabel m_labGoldPrice;
    UILabel m_labStonePrice;
    
    /// <summary>
    /// Category being shown and enchanted. It is kept between refreshes so UpdateWindow and the
    /// enchant button act on the last tab clicked.
    /// </summary>
    eITEM_CATEGORY m_currentCategory = eITEM_CATEGORY.WEAPON;

    public KMasteryWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");

        m_state = KUtil.FindComponentByName<UILabel>(gameObject, "state");

        UIButton tab = KUtil.FindComponentByName<UIButton>(gameObject, "tab1");
        UIEventListener.Get(tab.gameObject).onClick = OnClickTab;
        // OnClickTab parses this renamed object name, so it must match an eITEM_CATEGORY member
        // exactly.
        tab.name = eITEM_CATEGORY.WEAPON.ToString();

        tab = KUtil.FindComponentByName<UIButton>(gameObject, "tab2");
        UIEventListener.Get(tab.gameObject).onClick = OnClickTab;
        tab.name = eITEM_CATEGORY.WEAR.ToString();

        tab = KUtil.FindComponentByName<UIButton>(gameObject, "tab3");
        UIEventListener.Get(tab.gameObject).onClick = OnClickTab;
        tab.name = eITEM_CATEGORY.ACCESSORY.ToString();

        m_labHaveGold = KUtil.FindComponentByName<UILabel>(gameObject, "have_gold_price");
        m_labHaveStone = KUtil.FindComponentByName<UILabel>(gameObject, "have_stone_count");
        
        m_labGoldPrice = KUtil.FindComponentByName<UILabel>(gameObject, "gold_price");
        m_labStonePrice = KUtil.FindComponentByName<UILabel>(gameObject, "stone_price");

        UIButton btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_enchant");
        UIEventListener.Get(btn.gameObject).onClick = OnClickEnchantMastery;

        return true;
    }

    public override void UpdateWindow()
    {
        SetMasteryItemList(m_currentCategory);
    }

    /// <summary>
    /// The cost comes from the enchant table row for the category's current level, which is the
    /// price of going from that level to the next. The level is a long and is narrowed to int for
    /// the lookup. The outs are gold first, then stone.
    /// </summary>
    private void GetEnchantPrice(eITEM_CATEGORY category, out int gold, out int stone)
    {
        long level = KMy.Instance.ChampInfo.GetEnchantLevel(category);
        KEnchantData data = KDataManager.Instance.GetEnchantDataByLevel((int)level);

        int enchantStone = data.m_priceStone;
        int enchantGold = data.m_priceGold;

        gold = enchantGold;
        stone = enchantStone;
    }

    // 마스터리 장비 리스트를 갱신한다.
    public void SetMasteryItemList(eITEM_CATEGORY category)
    {
        switch (category)
        {
            case eITEM_CATEGORY.WEAPON:
                m_state.text = KString.Format("무기 마스터리 : Level {0}", KMy.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAPON));
                break;
            case eITEM_CATEGORY.WEAR:
                m_state.text = KString.Format("방어구 마스터리 : Level {0}", KMy.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAR));
                break;
            case eITEM_CATEGORY.ACCESSORY:
                m_state.text = KString.Format("장신구 마스터리 : Level {0}", KMy.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.ACCESSORY));
                break;
        }

        int priceStone;
        int priceGold;
        // Gold is passed first and stone second to match GetEnchantPrice's out order; swapping
        // them would put each price on the other label.
        GetEnchantPrice(category, out priceGold, out priceStone);

        m_labStonePrice.text = KString.FormatSubstring("x {0:N}", ".", priceStone);
        m_labGoldPrice.text = KString.FormatSubstring("x {0:N}", ".", priceGold);
        m_labHaveStone.text = KString.FormatSubstring("x {0:N}", ".", KMy.Instance.User.GetEnchantStoneCount());
        m_labHaveGold.text = KString.FormatSubstring("x {0:N}", ".", KMy.Instance.User.m_gold);

        // 기존 리스트는 파괴한다.
        NGUITools.DestroyChildren(m_grid.transform);

        // Only equipped items are listed, and only those whose category matches the selected tab.
        // Slots are walked in dictionary order.
        Dictionary<eITEM_SLOT, KItem>.Enumerator it = KMy.Instance.ChampInfo.m_equipItems.GetEnumerator();
        while (it.MoveNext())
        {
            KItem item = it.Current.Value;
            if (item.GetCategory() != category)
                continue;

            GameObject go = KResourceManager.Instance.GetClone("gui/cell_mastery");
            // The clone is parented under the grid before it is filled; Reposition at the end lays
            // all cells out together.
            KUtil.AttachNodeIdentity(m_grid.gameObject, go);
            
            KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);

            // 이미지 변경
            UITexture tex = KUtil.FindComponentByName<UITexture>(go, "item_img");
            tex.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", data.m_image)) as Texture;

            // 등급에 따른 프레임과 배경 색상 변경
            UISprite itemFrm = KUtil.FindComponentByName<UISprite>(go, "item_frm");
            UISprite itemBack = KUtil.FindComponentByName<UISprite>(go, "item_back");

            string frm;
            string back;
            KItem.GetSpriteNameByClass(item.m_class, out back, out frm);
            itemFrm.spriteName = frm;
            itemBack.spriteName = back;

            // 이름
            UILabel name = KUtil.FindComponentByName<UILabel>(go, "name");
            name.color = KItem.GetItemColor(item.m_class);
            name.text = data.m_name;

            // 효과
            KItem tempEnchantItem = (KItem)item.ShallowCopy();
            // For the preview, a shallow copy of the equipped item is reinitialised at mastery
            // level + 1. Its description values then show what the next enchant would give,
            // without touching the real item. For example, mastery level 3 builds the copy at
            // level 4.
            int enchantLevel = (int)KMy.Instance.ChampInfo.GetEnchantLevel(tempEnchantItem.GetCategory());
            tempEnchantItem.InitItem(data, ++enchantLevel);
            string enchantDesc = tempEnchantItem.GetDescription();
            string enchantItemDesc = tempEnchantItem.GetItemDescription();

            UILabel baseDesc = KUtil.FindComponentByName<UILabel>(go, "base_desc");
            // Shows the current description followed by the next-level value in green, using
            // NGUI's [00FF00] colour tag.
            baseDesc.text = KString.Format("{0}  [00FF00]({1})", item.GetDescription(), tempEnchantItem.m_descValue);

            UILabel itemDesc = KUtil.FindComponentByName<UILabel>(go, "item_desc");
            // Only weapons show the second description line; every other category clears it.
            if (category == eITEM_CATEGORY.WEAPON)
            {
                itemDesc.text = KString.Format("{0}  [00FF00]({1})", KString.FormatSubstring("{0}", "\n", item.GetItemDescription()), tempEnchantItem.m_itemDescValue);
            }
            else
            {
                itemDesc.text = string.Empty;
            }
        }
        m_grid.Reposition();
    }

    // 무기, 방어구, 장신구 탭을 클릭했다.
    private void OnClickTab(GameObject go)
    {
        // Turns the object name set in Init back into the category. A name that matches no enum
        // member makes Enum.Parse throw.
        eITEM_CATEGORY category = (eITEM_CATEGORY)System.Enum.Parse(typeof(eITEM_CATEGORY), go.name);
        m_currentCategory = category;

        SetMasteryItemList(m_currentCategory);
    }

    // 강화
    private void OnClickEnchantMastery(GameObject go)
    {
        long level = KMy.Instance.ChampInfo.GetEnchantLevel(m_currentCategory);
        // Mastery cannot go beyond the champion's level. For example, mastery 10 with champion
        // level 10 is refused, while mastery 9 is allowed.
        if (level >= KMy.Instance.ChampInfo.m_level)
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "캐릭터 레벨 이상은 강화 할 수 없습니다.");
            return;
        }

        int priceStone;
        int priceGold;
        GetEnchantPrice(m_currentCategory, out priceGold, out priceStone);

        int haveStone = KMy.Instance.User.GetEnchantStoneCount();
        // Both stones and gold must cover the price before the request is sent. Nothing is
        // deducted locally; the category is sent to the server as a ushort.
        if (haveStone < priceStone || KMy.Instance.User.m_gold < priceGold)
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "재화가 부족합니다.");
            return;
        }
                                                 
        // 인챈트 네트워크
        KNetwork.Instance.REQ_ENCHANT((ushort)m_currentCategory);
    }
}
