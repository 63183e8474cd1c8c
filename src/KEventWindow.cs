/*
 * Builds one reward row per day for the selected running event. UpdateWindow clears the grid,
 * keeps only events with non-zero m_isEnable, clamps m_eventIndex to that list and shows or hides
 * the arrows. It then fills rows from the KEventManager item list, sorted by m_dayIndex. The prev
 * and next handlers only move the index and rebuild, and the reward handler reads the day back
 * from the button name and sends it with m_eventID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TypeDefine;

// 이벤트 창: 진행 중인 이벤트와 날짜별 보상. 하루에 한 번 다음 날짜의 보상을 받는다(REQ_EVENT_REWARD).
// 보상 줄은 패키지 출석 보상과 같은 gui/cell_package_reward를 쓴다.
public class KEventWindow : KWindow
{
	UILabel			m_labTitle;
	UILabel			m_labPeriod;
	UIGrid			m_grid;
	UIScrollView	m_scrollView;
	UIButton		m_btnPrev;
	UIButton		m_btnNext;

	int				m_eventIndex = 0;
	/// <summary>
	/// Id of the event currently shown, kept so OnClickReward can send it.
	/// </summary>
	ulong			m_eventID = 0;

	public override bool Init()
	{
		base.Init();

		m_labTitle		= KUtil.FindComponentByName<UILabel>(gameObject, "title");
		m_labPeriod		= KUtil.FindComponentByName<UILabel>(gameObject, "period");
		m_grid			= KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		m_scrollView	= KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
		m_btnPrev		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_prev");
		m_btnNext		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_next");

		UIEventListener.Get(m_btnPrev.gameObject).onClick = OnClickPrev;
		UIEventListener.Get(m_btnNext.gameObject).onClick = OnClickNext;

		return true;
	}

	public override void UpdateWindow()
	{
		NGUITools.DestroyChildren(m_grid.transform);

		// 진행 중(m_isEnable)인 이벤트만
		List<EventInfo> events = new List<EventInfo>();
		List<EventInfo> allEvents = KMonoSingletonGeneratable<KEventManager>.Instance.Events;
		for (int i = 0; i < allEvents.Count; ++i)
		{
			if (0 != allEvents[i].m_isEnable)
				events.Add(allEvents[i]);
		}

		// With no running events, Min gives -1 and Max raises it to 0, so both arrows end up
		// hidden. An index past the end, such as 5 with 3 events, drops to 2.
		m_eventIndex = Math.Max(0, Math.Min(m_eventIndex, events.Count - 1));
		m_btnPrev.gameObject.SetActive(m_eventIndex > 0);
		m_btnNext.gameObject.SetActive(m_eventIndex < events.Count - 1);

		if (events.Count < 1)
		{
			m_labTitle.text = "진행 중인 이벤트가 없습니다.";
			m_labPeriod.text = string.Empty;
			return;
		}

		EventInfo info = events[m_eventIndex];
		m_eventID = info.m_eventId;
		m_labTitle.text = info.m_title;
		m_labPeriod.text = KString.Format("{0} ~ {1}", info.m_beginTime, info.m_endTime);

		bool todayReceived;
		List<int> receivedDays = KMonoSingletonGeneratable<KEventManager>.Instance.GetReceivedDays(m_eventID, out todayReceived);

		// 날짜 순 보상. 받을 수 있는 것은 아직 받지 않은 첫 날짜 하나 (하루에 한 번)
		List<W2EventItem> items = new List<W2EventItem>();
		List<W2EventItem> allItems = KMonoSingletonGeneratable<KEventManager>.Instance.EventItems;
		for (int i = 0; i < allItems.Count; ++i)
		{
			if (allItems[i].m_eventId == m_eventID)
				items.Add(allItems[i]);
		}
		items.Sort((a, b) => a.m_dayIndex.CompareTo(b.m_dayIndex));

		// At most one row can be claimed per rebuild, and none once today's reward has been taken.
		bool claimable = false == todayReceived;

		for (int i = 0; i < items.Count; ++i)
		{
			W2EventItem item = items[i];

			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_package_reward");
			KUtil.AttachNodeIdentity(m_grid.gameObject, go);

			GameObject goBonus1 = KUtil.FindGameObjectByName(go, "bonus1");
			GameObject goBonus2 = KUtil.FindGameObjectByName(go, "bonus2");
			// Each row shows a single item, so the second bonus slot stays hidden.
			goBonus2.SetActive(false);

			string imageName = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemImageName((int)item.m_item.m_itemIndex, (eITEM_TYPE)item.m_item.m_itemType);
			UITexture itemImg = KUtil.FindComponentByName<UITexture>(goBonus1, "bonus_img");
			itemImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", imageName)) as Texture;
			UILabel itemCount = KUtil.FindComponentByName<UILabel>(goBonus1, "bonus_count");
			itemCount.text = KString.Format("x {0}", item.m_item.m_itemCount);

			UILabel title = KUtil.FindComponentByName<UILabel>(go, "title");
			title.text = KString.Format("{0}일차", item.m_dayIndex);

			UIButton btn = KUtil.FindComponentByName<UIButton>(go, "btn");
			UILabel btnName = btn.gameObject.GetComponentInChildren<UILabel>();

			// With days 1 to 5, days 1 and 2 received and today not yet claimed, day 3 gets the
			// live button while days 4 and 5 stay disabled.
			if (receivedDays.Contains(item.m_dayIndex))
			{
				btnName.text = "수령완료";
				btn.isEnabled = false;
			}
			else if (claimable)
			{
				claimable = false;
				btnName.text = "수령";
				// The day index is stored as the button's name so OnClickReward can parse it back
				// without a lookup.
				btn.name = item.m_dayIndex.ToString();
				UIEventListener.Get(btn.gameObject).onClick = OnClickReward;
				btn.isEnabled = true;
			}
			else
			{
				btnName.text = "수령";
				btn.isEnabled = false;
			}
		}

		// The new rows are laid out before the scroll view's position is reset.
		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_grid.repositionNow = true;
	}

	void OnClickReward(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_REWARD(m_eventID, int.Parse(go.name));
	}

	void OnClickPrev(GameObject go)
	{
		// UpdateWindow clamps the new index, and the arrow at each end is hidden, so the index
		// cannot drift out of range through these buttons.
		--m_eventIndex;
		UpdateWindow();
	}

	void OnClickNext(GameObject go)
	{
		++m_eventIndex;
		UpdateWindow();
	}
}
