/*
 * Tabbed list of package rewards. Seven tabs select package indexes 1–7, and the grid is rebuilt
 * with one KPackageRewardItem cell per reward row of the selected package. UpdateWindow also
 * toggles each tab's new mark from the package manager before rebuilding the current tab.
 */
using UnityEngine;
using System.Collections.Generic;

// 패키지 리워드 윈도우, 탭 단위로 구성된다.
public class KPackageRewardWindow : KWindow
{
    UIGrid m_grid;
    UIScrollView m_scrollView;
    UIButton[] m_tabs = new UIButton[7];

    /// <summary>
    /// Selected package index. It is 1-based to match the tab names and the reward data, and it
    /// defaults to the first tab.
    /// </summary>
    int m_packageIdx = 1;

    public KPackageRewardWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject tabPos = KUtil.FindGameObjectByName(gameObject, "pos_tab");

        for (int i = 0; i < 7; ++i)
        {
            int tabNum = i + 1;
            
            m_tabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", tabNum));
            UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
            // Tab objects are renamed 1–7 so OnClickTab can parse the package index straight from
            // the name.
            m_tabs[i].name = tabNum.ToString();
        }

        return true;
    }

    public override void UpdateWindow()
    {
        for (int i = 0; i < 7; ++i)
        {
            // Tab i covers package i + 1.
            bool isNew = KPackageManager.Instance.IsNewPackage(i + 1);
            GameObject newMark = KUtil.FindGameObjectByName(m_tabs[i].gameObject, "new");
            newMark.SetActive(isNew);
        }
        
        SetCategory(m_packageIdx);
    }

    private void SetCategory(int index)
    {
        m_packageIdx = index;
        UpdatePackageRewardList();
    }

    public void UpdatePackageRewardList()
    {
        NGUITools.DestroyChildren(m_grid.transform);

        List<KPackageRewardData> dataList = KDataManager.Instance.GetPackageRewardData(m_packageIdx);
        
        for (int i = 0; i < dataList.Count; i++)
        {
            KPackageRewardData data = dataList[i];

            GameObject go = KResourceManager.Instance.GetClone("gui/cell_package_reward");
            KUtil.AttachNodeIdentity(m_grid.gameObject, go);

            // The cell script is added to the cloned prefab at runtime and then initialised with
            // its row.
            KPackageRewardItem item = go.AddComponent<KPackageRewardItem>();
            item.Init(data);
        }

        m_grid.Reposition();
        
        // After the rebuild, the scroll view goes back to its start, and repositionNow asks the
        // grid to lay out again on its next update.
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    // 카테고리를 클릭했다.
    private void OnClickTab(GameObject go)
    {
        int tabNum = System.Int32.Parse(go.name);
        SetCategory(tabNum);
    }
}
