/*
 * Shop list window. Init wires four tab buttons and shows the AD category. Each tab click or
 * SetCagegory call rebuilds the grid from KShopManager's full list, keeping only entries whose
 * m_priceType equals the chosen enum value and giving each clone a KShopItem.
 */
using UnityEngine;
using System.Collections.Generic;
using KEngine;


public class KShopWindow : KWindow
{
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private ePRICE_TYPE m_currentType;

	public override bool Init()
	{
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject io_posTab = KUtil.FindGameObjectByName(gameObject, "pos_tab");
        for(int i = 0; i < 4; ++i)
        {
            int index = i + 1;
            GameObject io_tab = KUtil.FindGameObjectByName(io_posTab, KString.Format("tab{0}", index));
            UIEventListener.Get(io_tab).onClick = OnClickTab;
            // Tabs tab1 to tab4 are renamed 0 to 3 so OnClickTab can parse the name straight into
            // the enum value. After this the tabN names no longer exist, so a second Init would
            // not find them.
            io_tab.name = i.ToString();
        }

        m_currentType = ePRICE_TYPE.AD;
        SetCagegory(m_currentType);
        return true;
	}

    public void SetCagegory(ePRICE_TYPE type)
    {
        m_currentType = type;

        UpdateShopList();
    }

    public void UpdateShopList()
    {
        NGUITools.DestroyChildren(m_grid.transform);

        List<KShopData> io_shopDataList = KMonoSingletonGeneratable<KShopManager>.Instance.GetShopList();
        for (int i = 0; i < io_shopDataList.Count; ++i)
        {
            KShopData io_shopData = io_shopDataList[i];
            if ((int)m_currentType != io_shopData.m_priceType)
                continue;

            GameObject io_inst = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/item_shop");
            KUtil.AttachNodeIdentity(m_grid.gameObject, io_inst);

            KShopItem io_shopItem = io_inst.AddComponent<KShopItem>();
            io_shopItem.Init(io_shopData);
        }

        // Reposition lays the items out now, and repositionNow asks the grid to lay them out again
        // on its next update.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    private void OnClickTab(GameObject go)
    {
        int index = int.Parse(go.name);
        SetCagegory((ePRICE_TYPE)index);
    }
}
