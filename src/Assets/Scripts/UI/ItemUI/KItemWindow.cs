/*
 * Runs the item detail window, made of two KItemUI panels: "window1" for the selected item and
 * "window2" for the equipped item. Both VisibleItem overloads show only the equipped panel if the
 * item is already equipped. Otherwise they look up what occupies the item's slot and show the
 * selected item alone, with a stat comparison, or next to the equipped one. Each call adds a new
 * KItemUI component to a panel and runs Init and SetItem on it. UpdateWindow refreshes whatever
 * KItemUI each panel holds.
 */
using UnityEngine;

public class KItemWindow : KWindow
{
    private GameObject	m_selectItemWindow;
    private GameObject	m_equipItemWindow;

    /// <summary>
    /// Both panels are found by child name here, so every other method depends on Init having run.
    /// </summary>
    public override bool	Init()
    {
        base.Init();

        m_selectItemWindow = KUtil.FindGameObjectByName(gameObject, "window1");
        m_equipItemWindow = KUtil.FindGameObjectByName(gameObject, "window2");

        return true;
    }

    /// <summary>
    /// The equipped panel is refreshed without a comparison and the selected panel with one. A
    /// panel with no KItemUI yet is skipped.
    /// </summary>
    public override void UpdateWindow()
    {
        KItemUI item = null;

        item = m_equipItemWindow.gameObject.GetComponent<KItemUI>();
        if (null != item)
        {
            item.UpdateItemInfo( false );
        }

        item = m_selectItemWindow.gameObject.GetComponent<KItemUI>();
        if (null != item)
        {
            item.UpdateItemInfo( true );
        }
    }

    /// <summary>
    /// Shows the given item in the equipped panel only, with no slot lookup or comparison.
    /// </summary>
    public void VisibleEquipItem( KItem item )
    {
        m_selectItemWindow.gameObject.SetActive(false);
        m_equipItemWindow.gameObject.SetActive(true);

        KItemUI e = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
        e.Init();
        e.SetItem(item);
    }

    /// <summary>
    /// The equipped check uses the item ID, while the slot lookup uses the type from the item's
    /// table row.
    /// </summary>
    public void VisibleItem(KItem item)
    {
        KItemData newItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        KChampionInfo chInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

        if( true == chInfo.IsEquipedItem(item.m_ID) )
        {
            m_selectItemWindow.gameObject.SetActive(false);
            m_equipItemWindow.gameObject.SetActive(true);

            KItemUI e = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
            e.Init();
            e.SetItem(item);
        }
        else
        {
            // TryGetValue leaves equipItem null when the slot has no entry. An entry with table
            // index 0 is also treated as an empty slot.
            eITEM_SLOT slot = KParse.GetItemSlotByItemType(newItemData.m_type);
            KItem equipItem = null;
            chInfo.m_equipItems.TryGetValue(slot, out equipItem);

            if (null == equipItem || equipItem.m_index == 0)
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(false);

                KItemUI n = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                n.Init();
                n.SetItem(item);
                // SetItem only draws without a comparison, so the comparison is requested here,
                // except for consumables.
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                {
                    n.UpdateCompairAbility();
                }
            }
            else
            {
                // The slot is occupied, so both panels are shown: the equipped item plain and the
                // selected item with its comparison.
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(true);

                KItemUI equiped = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
                equiped.Init();
                equiped.SetItem(equipItem);


                KItemUI select = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                select.Init();
                select.SetItem(item);
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                {
                    select.UpdateCompairAbility();
                }
            }
        }
    }

    /// <summary>
    /// Same flow as the overload above, using the item KMy currently has selected.
    /// </summary>
    public void VisibleItem()
    {
        KItem item = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();
        KItemData newItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        KChampionInfo chInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

        if (true == chInfo.IsEquipedItem(item.m_ID))
        {
            m_selectItemWindow.gameObject.SetActive(false);
            m_equipItemWindow.gameObject.SetActive(true);

            KItemUI e = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
            e.Init();
            e.SetItem(item);
        }
        else
        {
            eITEM_SLOT slot = KParse.GetItemSlotByItemType(newItemData.m_type);

            KItem equipItem = null;
            chInfo.m_equipItems.TryGetValue(slot, out equipItem);

            if (null == equipItem || equipItem.m_index == 0 )
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(false);

                KItemUI n = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                n.Init();
                n.SetItem(item);
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                {
                    n.UpdateCompairAbility();
                }
            }
            else
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(true);

                KItemUI equiped = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
                equiped.Init();
                equiped.SetItem(equipItem);

                
                KItemUI select = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                select.Init();
                select.SetItem(item);
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                {
                    select.UpdateCompairAbility();
                }
            }
        }
    }
}
