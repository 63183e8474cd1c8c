/*
 * Ranking list with two tabs. Clicking a tab sets the manager's rank type and requests rankings
 * from the server. UpdateWindow rebuilds the grid from the manager's current data. When the player
 * has a rank, their own entry comes first with a tinted background, followed by the sorted list.
 */
using UnityEngine;
using System.Collections.Generic;

// 랭킹 윈도우
public class KRankWindow : KWindow
{
    UIGrid m_grid;
    UIScrollView m_scrollView;
    UIButton[] m_tabs = new UIButton[2];

    public KRankWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

        GameObject tabPos = KUtil.FindGameObjectByName(gameObject, "pos_tab");

        for (int i = 0; i < 2; ++i)
        {
            int tabNum = i + 1;
            m_tabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", tabNum));
            UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
            // Tabs are renamed 0 and 1, not 1 and 2, so the parsed number maps straight onto
            // eRANK_TYPE.
            m_tabs[i].name = i.ToString();
        }

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateRank();
    }

    // 자신과 친구 목록을 갱신한다.
    private void UpdateRank()
    {
        NGUITools.DestroyChildren(m_grid.transform);

        // 먼저 자신을 넣어준다.
        // 이 부분은 서버에서 받아온 리스트에 자신의 아이디를 포함해서 보내 줄 경우는 경우는 필요 없다.
        KRankInfo myInfo = KRankManager.Instance.GetCurrentMyRankInfo();
        // A rank of 0 means the player is unranked, and no own entry is added.
        if (myInfo.m_rank != 0)
        {
            AddRankInfo(myInfo, true);
        }

        // 먼저 랭크 정렬
        KRankManager.Instance.Sort();

        // 친구 목록 넣어준다.
        List<KRankInfo> infoList = KRankManager.Instance.GetCurrentRankList();
        // The manager sorts before the list is read, so cells are added in sorted order.
        for (int i = 0; i < infoList.Count; i++)
        {
            KRankInfo info = infoList[i];
            AddRankInfo(info);
        }

        m_grid.Reposition();
        
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    private void AddRankInfo(KRankInfo info, bool my = false)
    {
        GameObject go = KResourceManager.Instance.GetClone("gui/cell_rank");
        if (my)
        {
            UISprite bg = KUtil.FindComponentByName<UISprite>(go, "bg");
            // Only the player's own entry gets this tinted background.
            bg.color = KUtil.ConvertColor(255.0f, 153.0f, 88.0f);
        }

        UILabel rank = KUtil.FindComponentByName<UILabel>(go, "rank");
        UISprite icon = KUtil.FindComponentByName<UISprite>(go, "icon");
        UILabel nick = KUtil.FindComponentByName<UILabel>(go, "nick");
        UILabel level = KUtil.FindComponentByName<UILabel>(go, "level");
        UILabel floor = KUtil.FindComponentByName<UILabel>(go, "floor");

        rank.text = info.m_rank.ToString();
        nick.text = info.m_nickName;
        level.text = KString.Format("Level {0}", info.m_level);
        floor.text = KString.Format("{0}층", info.m_floorNumber);

        // The cell is attached after it is filled; UpdateRank repositions once all cells exist.
        KUtil.AttachNodeIdentity(m_grid.gameObject, go);
    }

    // 친구와 자신 탭을 클릭했다.
    private void OnClickTab(GameObject go)
    {
        int nType = System.Int32.Parse(go.name);
        KRankManager.Instance.CurrentType = (eRANK_TYPE)nType;
        // This handler only changes the type and sends the request; rebuilding the list is left to
        // UpdateWindow.
        KNetwork.Instance.REQ_RANK();
    }
}
