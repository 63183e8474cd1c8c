/*
 * Shop list of packages. Each refresh destroys the grid's cells and adds a KPackageItem cell for
 * every package in the shop list that the player has not bought yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class KPackageWindow : KWindow
{
    UIGrid m_grid;

    public KPackageWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateShopList();
    }


    // 상점의 패키지 리스트를 갱신한다.
    public void UpdateShopList()
    {
        // 기존 리스트는 파괴한다.
        NGUITools.DestroyChildren(m_grid.transform);

        List<KPackageData> dataList = KShopManager.Instance.m_packageItems;
        
        for (int i = 0; i < dataList.Count; i++)
        {
            KPackageData data = dataList[i];

            // Bought packages are skipped, so they drop out of the shop the next time the list is
            // rebuilt.
            if (KPackageManager.Instance.IsBuyedPackage((int)data.m_index))
                continue;

            GameObject go = KResourceManager.Instance.GetClone("gui/cell_package");
            KUtil.AttachNodeIdentity(m_grid.gameObject, go);

            KPackageItem item = go.AddComponent<KPackageItem>();
            item.Init(data);
        }

        m_grid.Reposition();
    }
}
