/*
 * Tower window showing either the next floor to challenge or a pending reward, with that floor's
 * reward item. UpdateWindow compares the cleared floor with the rewarded floor to choose the mode.
 * It sets the button label and fills the reward cell through UpdateRewardList. The click handler
 * reads the label text back to decide which network request to send, so the label text works as
 * the window's state.
 */
using UnityEngine;

public class KTowerWindow : KWindow
{
	UILabel m_labTowerFloor;

	UIButton m_btnChallenge;
	UIButton m_btnReward;

	UILabel m_labBtnName;
	UILabel m_labDescription;

	public override bool Init()
	{
		// Base Init first sets button colors and wires any btn_close.
		base.Init();

		m_labTowerFloor = KUtil.FindComponentByName<UILabel>(gameObject, "challenge_floor");

		m_btnChallenge = KUtil.FindComponentByName<UIButton>(gameObject, "btn_challenge");
		// The first UILabel under the challenge button holds the mode text checked by
		// OnClickChallenge.
		m_labBtnName = m_btnChallenge.GetComponentInChildren<UILabel>();
		UIEventListener.Get(m_btnChallenge.gameObject).onClick = OnClickChallenge;

		m_btnReward = KUtil.FindComponentByName<UIButton>(gameObject, "btn_reward");

		m_labDescription = KUtil.FindComponentByName<UILabel>(gameObject, "description");

		return true;
	}

	public override void UpdateWindow()
	{
		int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor;
		int rewardFloor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerRewardFloor;

		int nextFloor = floor + 1;

		// Equal floors mean no reward is pending: cleared 5 and rewarded 5 shows floor 6 to
		// challenge. Cleared 7 and rewarded 5 shows floor 6's reward instead.
		if(floor == rewardFloor)
		{
			m_labTowerFloor.text = KString.Format("도전의 탑 : {0}층", nextFloor);
			m_labBtnName.text = "도전";
			UpdateRewardList(nextFloor);
		}
		else
		{
			m_labTowerFloor.text = KString.Format("도전의 탑 : {0}층", rewardFloor+1);
			m_labBtnName.text = "보상 수령";
			UpdateRewardList(rewardFloor+1);
		}
	}

	void UpdateRewardList(int floor)
	{
		// The floor passed in is always one above the cleared or rewarded floor, so tower data
		// must exist for it.
		KTowerData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetTowerData(floor);

		m_labDescription.text = KString.Format("추천 레벨 : {0} Lv", data.m_level);

		GameObject objItem = KUtil.FindGameObjectByName(gameObject, "cell_tower");

		KItemData itemData = null;

		// An item index of 0 means no specific item; the cell then uses the drop-item entry for
		// the item type, named by class plus drop name.
		if(data.m_itemIndex != 0)
		{
			itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(data.m_itemIndex);
		}

		string imageName, name;

		if( itemData != null )
		{
			imageName = itemData.m_image;
			name = itemData.m_name;
		}
		else
		{
			KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(data.m_itemType);
			imageName = dropItemData.m_imageName;
			name = KString.Format("{0} {1}", KItem.GetItemClassName(data.m_itemClass), dropItemData.m_name);
		}
		
		UITexture texIcon = KUtil.FindComponentByName<UITexture>(objItem, "item_img");
		// Resources.Load returns null for a missing icon, and the as-cast leaves the texture null.
		texIcon.mainTexture = Resources.Load( KString.Format("texture/icon/{0}", imageName) ) as Texture;

		UISprite sprFrame = KUtil.FindComponentByName<UISprite>(objItem, "item_frm");
		UISprite sprBack = KUtil.FindComponentByName<UISprite>(objItem, "item_back");

		string classBack, classFrame;
		KItem.GetSpriteNameByClass(data.m_itemClass, out classBack, out classFrame);

		sprFrame.spriteName = classFrame;
		sprBack.spriteName = classBack;

		UILabel labName = KUtil.FindComponentByName<UILabel>(objItem, "name");
		labName.color = KItem.GetItemColor(data.m_itemClass);
		labName.text = name;

		UILabel labCount = KUtil.FindComponentByName<UILabel>(objItem, "count");
		labCount.text = KString.Format("x {0}", data.m_itemCount);		
	}

	public void OnClickChallenge(GameObject go)
	{
		// The mode comes from the label text set in UpdateWindow, so both strings must match
		// exactly.
		if(m_labBtnName.text.Equals("도전"))
		{
			// Challenge requests the floor after the cleared one.
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_TOWER(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor+1);
		}
		else
		{
			// A full warehouse blocks the reward request and only shows a notice.
			if(KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse())
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "창고가 가득 찼습니다.");
			}
			else
			{	
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_TOWER_REWARD(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor);
			}
		}
	}

	/// <summary>
	/// Does the same as the reward branch of OnClickChallenge, whatever the current label.
	/// </summary>
	public void OnClickReward(GameObject go)
	{
		if(KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse())
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "창고가 가득 찼습니다.");
		}
		else
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_TOWER_REWARD(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor);
		}
	}
}
