/*
 * Init only finds the widgets and wires the five buttons. Every button apart from enter goes
 * through SetFloor, which clamps the requested floor against GetMaxFloor and then redraws the
 * floor, portal and warp-stone labels. OnClickEnter reads m_floor to choose between the two ways
 * of entering.
 */
using UnityEngine;

// 던전 입장 창: 층을 골라 입장한다.
// 1층은 그냥 입장(EnterDungeon), 그 위의 층은 워프석으로 이동(EnterWarp).
// 갈 수 있는 층은 1층부터 클리어한 층의 다음 층까지.
public class KDungeonWindow : KWindow
{
	UILabel		m_labFloor;
	UILabel		m_labPortalCount;
	UILabel		m_labWarpCount;

	UIButton	m_btnPrev;
	UIButton	m_btnNext;
	UIButton	m_btnPrevSection;
	UIButton	m_btnNextSection;
	UIButton	m_btnEnter;

	int			m_floor = 1;

	public override bool Init()
	{
		base.Init();

		m_labFloor			= KUtil.FindComponentByName<UILabel>(gameObject, "floor_number");
		m_labPortalCount	= KUtil.FindComponentByName<UILabel>(gameObject, "portal_count");
		m_labWarpCount		= KUtil.FindComponentByName<UILabel>(gameObject, "warp_count");

		m_btnPrev			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_prev");
		m_btnNext			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_next");
		m_btnPrevSection	= KUtil.FindComponentByName<UIButton>(gameObject, "btn_prev_section");
		m_btnNextSection	= KUtil.FindComponentByName<UIButton>(gameObject, "btn_next_section");
		m_btnEnter			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_enter");

		UIEventListener.Get(m_btnPrev.gameObject).onClick			= OnClickPrev;
		UIEventListener.Get(m_btnNext.gameObject).onClick			= OnClickNext;
		UIEventListener.Get(m_btnPrevSection.gameObject).onClick	= OnClickPrevSection;
		UIEventListener.Get(m_btnNextSection.gameObject).onClick	= OnClickNextSection;
		UIEventListener.Get(m_btnEnter.gameObject).onClick			= OnClickEnter;

		return true;
	}

	public override void UpdateWindow()
	{
		m_labFloor.text = KString.Format("{0}층", m_floor);
		m_labPortalCount.text = KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount().ToString();
		m_labWarpCount.text = KMonoSingletonGeneratable<KMy>.Instance.User.GetWarpStonCount().ToString();
	}

	int GetMaxFloor()
	{
		// Cleared floor plus one, capped by DUGEON_MAX_FLOOR: with floor 7 cleared, the highest
		// choice is 8 unless the cap is lower.
		return System.Math.Min(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber + 1, DEFINE.DUGEON_MAX_FLOOR);
	}

	void SetFloor(int floor)
	{
		// Max is applied last, so floor 1 wins even if GetMaxFloor were below 1. For example, with
		// a max of 8, a request for 13 gives 8 and one for -4 gives 1.
		m_floor = System.Math.Max(1, System.Math.Min(floor, GetMaxFloor()));
		UpdateWindow();
	}

	void OnClickPrev(GameObject go)
	{
		SetFloor(m_floor - 1);
	}

	void OnClickNext(GameObject go)
	{
		SetFloor(m_floor + 1);
	}

	void OnClickPrevSection(GameObject go)
	{
		// Section jumps move by DUGEON_SECTION_FLOOR and stop at floor 1 or at the max rather than
		// wrapping.
		SetFloor(m_floor - DEFINE.DUGEON_SECTION_FLOOR);
	}

	void OnClickNextSection(GameObject go)
	{
		SetFloor(m_floor + DEFINE.DUGEON_SECTION_FLOOR);
	}

	void OnClickEnter(GameObject go)
	{
		KLobbyWindow lobby = KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow;

		if (1 == m_floor)
		{
			lobby.EnterDungeon(m_floor);
			return;
		}

		// This only checks that a warp stone is held; this window does not deduct it.
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetWarpStonCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "해당 층으로 이동하려면 워프석이 필요합니다.", null, null, false);
			return;
		}

		lobby.EnterWarp(m_floor);
	}
}
