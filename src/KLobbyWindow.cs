/*
 * Runs the lobby screen. Init finds its buttons, labels and two banner textures by child name,
 * binds click handlers and loads the first two package banners. UpdateWindow then refreshes
 * currency, level, experience and the badge icons from shared singletons. Banner rotation needs
 * UpdateBanner to be called every frame: every five seconds it restarts CoBanner, which slides
 * both textures up 60 units, moves one of them, reloads it through NextBanner and flips
 * m_bannerSwitch. MovePortal blocks UI input and runs CoMovePortal, which walks the champion and
 * the mercenaries to the portal, sinks them, then changes scene.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class KLobbyWindow : KWindow
{
	/// <summary>
	/// Looked up in Init and immediately deactivated; no click handler is bound to it.
	/// </summary>
	UIButton		m_btnTest;
	GameObject		m_goTowerRewardNew;
	GameObject		m_goCharacterNew;
	UIButton		m_btnCharacter;
	UIButton		m_btnGamble;
	UIButton		m_btnForge;
	UIButton		m_btnSoldier;
	UIButton		m_btnShop;
	UIButton		m_btnBattle;
	UIButton		m_btnPortal;
	UIButton		m_btnTower;
	UIButton		m_btnEvent;
	UIButton		m_btnPackage;
	UIButton		m_btnPackageReward;
	UILabel			m_labChallengeTowerFloor;
	UILabel			m_labFloorNumber;

	UIButton		m_btnHelp;
	UIButton		m_btnRank;
	UIButton		m_btnAchieve;
	UIButton		m_btnMail;
	UIButton		m_btnTool;
	UILabel			m_labMailCount;
	GameObject		m_goMailCountFrame;

	UILabel			m_labGold;
	UILabel			m_labCash;
	UILabel			m_labLevel;
	UILabel			m_labNickName;
	/// <summary>
	/// Fill ratio set by UpdateUserInfo as experience within the current level divided by that
	/// level's span.
	/// </summary>
	UISlider		m_expGauge;
	UILabel			m_labExp;

	GameObject		m_goBanner;
	UITexture		m_texBanner1;
	UITexture		m_texBanner2;
	/// <summary>
	/// Seconds since the last banner swap. UpdateBanner adds to it each frame, and CoBanner resets
	/// it to zero when a slide ends.
	/// </summary>
	float			m_bannerTime;
	/// <summary>
	/// Chooses the texture that is moved and reloaded after a slide: true means m_texBanner2, false
	/// means m_texBanner1. It flips after every slide.
	/// </summary>
	bool			m_bannerSwitch;
	/// <summary>
	/// Package id of the banner loaded most recently. Ids run from 1 to the package table count. It
	/// starts at 2 because InitBanner already loads ids 1 and 2.
	/// </summary>
	int				m_bannerIndex;

	/// <summary>
	/// Resets the rotation state and loads package 1 into the first texture and package 2 into the
	/// second. It dereferences both package records, so ids 1 and 2 must exist. Init calls it only
	/// after both textures are found.
	/// </summary>
	void InitBanner()
	{
		m_bannerTime = 0.0f;
		m_bannerSwitch = false;
		m_bannerIndex = 2;

		KPackageData data0 = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageData(1);
		KPackageData data1 = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageData(2);
		m_texBanner1.mainTexture = Resources.Load(KString.Format("texture/banner/{0}", data0.m_imageName)) as Texture;
		m_texBanner2.mainTexture = Resources.Load(KString.Format("texture/banner/{0}", data1.m_imageName)) as Texture;
	}

	void NextBanner()
	{
		// Advances the id and wraps it back to 1 once it passes the table count. With a count of
		// 3, an index of 3 becomes 4, which exceeds 3, so the next id is 1.
		int limit = KMonoSingletonGeneratable<KDataManager>.Instance.m_packageTable.Count;
		++m_bannerIndex;
		if (m_bannerIndex > limit)
			m_bannerIndex = 1;

		KPackageData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageData(m_bannerIndex);
		// Reloads only the texture that CoBanner just moved, so the other one keeps the image
		// currently on show.
		if (m_bannerSwitch == true)
		{
			m_texBanner2.mainTexture = Resources.Load(KString.Format("texture/banner/{0}", data.m_imageName)) as Texture;
		}
		else
		{
			m_texBanner1.mainTexture = Resources.Load(KString.Format("texture/banner/{0}", data.m_imageName)) as Texture;
		}
	}

	public void UpdateBanner()
	{
		// 혹시나 이상하게 처리가 되어 두배 이상 흐르는 경우에 대하여
		m_bannerTime += KTime.deltaTime;
		if (m_bannerTime >= 5.0f)
		{
			// Subtracting 5 instead of zeroing keeps the overshoot, so a frame that reaches 5.2
			// leaves 0.2. CoBanner still resets the timer to 0 when its slide finishes.
			m_bannerTime -= 5.0f;

			// Stopping by name before starting ends any slide still in progress, so two slides
			// never move the textures at once. This works only because the coroutine is started by
			// its string name.
			StopCoroutine("CoBanner");
			StartCoroutine("CoBanner");
		}
	}

	/// <summary>
	/// Slides both banners up 60 units over about one second of KTime. Mathf.Lerp clamps its
	/// weight, so the last frame stops exactly at +60 even when weight passes 1. Afterwards the
	/// texture picked by m_bannerSwitch is placed at the other texture's starting position and
	/// reloaded.
	/// </summary>
	IEnumerator CoBanner()
	{
		Transform tmBanner1 = m_texBanner1.transform;
		Transform tmBanner2 = m_texBanner2.transform;

		Vector3 pos1 = tmBanner1.localPosition;
		Vector3 pos2 = tmBanner2.localPosition;
		// Copies are taken before the loop, because pos1 and pos2 change on every frame of the
		// slide.
		Vector3 originPos1 = pos1;
		Vector3 originPos2 = pos2;

		float y1 = pos1.y;
		float y2 = pos2.y;

		float dest1 = y1 + 60.0f;
		float dest2 = y2 + 60.0f;

		float weight = 0.0f;
		while (weight < 1.0f)
		{
			weight += KTime.deltaTime;
			pos1.y = Mathf.Lerp(y1, dest1, weight);
			pos2.y = Mathf.Lerp(y2, dest2, weight);
			tmBanner1.localPosition = pos1;
			tmBanner2.localPosition = pos2;
			yield return null;
		}

		// When true, m_texBanner2 takes m_texBanner1's starting position; otherwise m_texBanner1
		// takes m_texBanner2's. The other texture stays 60 units up.
		if (m_bannerSwitch == true)
			tmBanner2.localPosition = originPos1;
		else
			tmBanner1.localPosition = originPos2;

		// NextBanner must run before the flip, because it reads m_bannerSwitch to pick the same
		// texture that was just moved.
		NextBanner();
		m_bannerSwitch = !m_bannerSwitch;
		// The timer kept running in UpdateBanner during the one-second slide. Zeroing it here
		// makes the next swap come five seconds after the slide ends.
		m_bannerTime = 0.0f;

		yield return null;
	}

	/// <summary>
	/// Every lookup dereferences its result, so each named child must exist. InitBanner comes last
	/// because it needs m_texBanner1 and m_texBanner2.
	/// </summary>
	public override bool Init()
	{
		base.Init();

		m_btnTest = KUtil.FindComponentByName<UIButton>(gameObject, "btn_test");
		m_btnTest.gameObject.SetActive(false);

		m_btnCharacter			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_character");
		m_goCharacterNew		= KUtil.FindGameObjectByName(m_btnCharacter.gameObject, "new");
		m_btnGamble				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_gamble");
		m_btnForge				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_forge");
		m_btnSoldier			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_soldier");
		m_btnShop				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_shop");
		m_btnTower				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_tower");
		m_goTowerRewardNew		= KUtil.FindGameObjectByName(m_btnTower.gameObject, "new");
		m_btnBattle				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_battle");
		m_btnPortal				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_portal");
		m_btnEvent				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_event");
		m_btnPackage			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_package");
		m_btnPackageReward		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_package_reward");

		UIEventListener.Get(m_btnCharacter.gameObject).onClick	= OnClickCharacter;
		UIEventListener.Get(m_btnGamble.gameObject).onClick		= OnClickGamble;
		UIEventListener.Get(m_btnForge.gameObject).onClick		= OnClickForge;
		UIEventListener.Get(m_btnSoldier.gameObject).onClick	= OnClickSoldier;
		UIEventListener.Get(m_btnShop.gameObject).onClick		= OnClickShop;
		UIEventListener.Get(m_btnTower.gameObject).onClick		= OnClickTower;
		UIEventListener.Get(m_btnBattle.gameObject).onClick		= OnClickBattle;
		UIEventListener.Get(m_btnPortal.gameObject).onClick		= OnClickPortal;
		UIEventListener.Get(m_btnEvent.gameObject).onClick		= OnClickEvent;
		UIEventListener.Get(m_btnPackage.gameObject).onClick	= OnClickPackage;
		UIEventListener.Get(m_btnPackageReward.gameObject).onClick = OnClickPackageReward;

		m_btnHelp				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_help");
		m_btnRank				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_rank");
		m_btnAchieve			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_achieve");
		m_btnMail				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_mail");
		m_btnTool				= KUtil.FindComponentByName<UIButton>(gameObject, "btn_tool");

		UIEventListener.Get(m_btnHelp.gameObject).onClick		= OnClickHelp;
		UIEventListener.Get(m_btnRank.gameObject).onClick		= OnClickRank;
		UIEventListener.Get(m_btnAchieve.gameObject).onClick	= OnClickAchieve;
		UIEventListener.Get(m_btnMail.gameObject).onClick		= OnClickMail;
		UIEventListener.Get(m_btnTool.gameObject).onClick		= OnClickTool;

		m_goMailCountFrame	= KUtil.FindGameObjectByName(m_btnMail.gameObject, "mail");
		m_labMailCount		= KUtil.FindComponentByName<UILabel>(m_btnMail.gameObject, "mail_count");

		m_labChallengeTowerFloor = KUtil.FindComponentByName<UILabel>(m_btnTower.gameObject, "floor_number");
		// Shows the stored challenge tower floor plus one, so a stored 0 is displayed as floor 1.
		m_labChallengeTowerFloor.text = KString.Format("{0}층", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor + 1);

		m_labFloorNumber = KUtil.FindComponentByName<UILabel>(m_btnPortal.gameObject, "floor_number");

		// The portal button is shown only when m_portalFloor is non-zero, and only then is its
		// label filled with that floor.
		if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor != 0)
		{
			m_btnPortal.gameObject.SetActive(true);
			m_labFloorNumber.text = KString.Format("{0}층", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor);
		}
		else
		{
			m_btnPortal.gameObject.SetActive(false);
		}

		m_labGold				= KUtil.FindComponentByName<UILabel>(gameObject, "gold_count");
		m_labCash				= KUtil.FindComponentByName<UILabel>(gameObject, "cash_count");
		m_labLevel				= KUtil.FindComponentByName<UILabel>(gameObject, "my_level");
		m_labNickName			= KUtil.FindComponentByName<UILabel>(gameObject, "nickname");
		m_expGauge				= KUtil.FindComponentByName<UISlider>(gameObject, "my_exp");
		m_labExp				= KUtil.FindComponentByName<UILabel>(gameObject, "exp_text");

		m_goBanner				= KUtil.FindGameObjectByName(gameObject, "banner_pos");
		m_texBanner1			= KUtil.FindComponentByName<UITexture>(gameObject, "banner1");
		m_texBanner2			= KUtil.FindComponentByName<UITexture>(gameObject, "banner2");

		InitBanner();
		return true;
	}

	/// <summary>
	/// Rebuilds every badge from current singleton state on each call. The achievement, package and
	/// event badges are looked up by the child name "new" each time rather than cached.
	/// </summary>
	public override void UpdateWindow()
	{
		UpdateGoods();
		UpdateUserInfo();

		GameObject achieveNewIcon = KUtil.FindGameObjectByName(m_btnAchieve.gameObject, "new");
		if (KMonoSingletonGeneratable<KAchievementManager>.Instance.IsCompleteAchievement() == true)
		{
			achieveNewIcon.SetActive(true);
		}
		else
		{
			achieveNewIcon.SetActive(false);
		}

		GameObject newPackageIcon = KUtil.FindGameObjectByName(m_btnPackageReward.gameObject, "new");
		if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsNewRewardPackage() == true)
		{
			newPackageIcon.SetActive(true);
		}
		else
		{
			newPackageIcon.SetActive(false);
		}

		GameObject eventNewIcon = KUtil.FindGameObjectByName(m_btnEvent.gameObject, "new");
		if (KMonoSingletonGeneratable<KEventManager>.Instance.IsNewRewardEvent() == true)
		{
			eventNewIcon.SetActive(true);
		}
		else
		{
			eventNewIcon.SetActive(false);
		}

		int mailCount = KMonoSingletonGeneratable<KMailManager>.Instance.GetMailCount();
		// The mail frame and count are hidden at zero or below. UpdateMailCount applies the same
		// rule to a count passed in by the caller.
		if (mailCount > 0)
		{
			m_goMailCountFrame.SetActive(true);
			m_labMailCount.text = mailCount.ToString();
		}
		else
		{
			m_goMailCountFrame.SetActive(false);
		}

		// 새 캐릭터 표시
		int inventorySize = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count;
		// The character badge shows whenever the inventory holds at least one entry, not only when
		// an entry was just added.
		if (inventorySize > 0)
		{
			m_goCharacterNew.SetActive(true);
		}
		else
		{
			m_goCharacterNew.SetActive(false);
		}

		// 챌린지 타워 새 보상 표시
		if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerRewardFloor)
		{
			m_goTowerRewardNew.SetActive(true);
		}
		else
		{
			m_goTowerRewardNew.SetActive(false);
		}

	}

	/// <summary>
	/// Lets callers push a fresh mail count without refreshing the rest of the window.
	/// </summary>
	public void UpdateMailCount(int count)
	{
		if (count > 0)
		{
			m_goMailCountFrame.SetActive(true);
			m_labMailCount.text = count.ToString();
		}
		else
		{
			m_goMailCountFrame.SetActive(false);
		}
	}

	public void UpdateGoods()
	{
		// Uses the standard N numeric format, which groups digits. The "." argument is passed on
		// to FormatSubstring as given.
		m_labGold.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_gold);
		m_labCash.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond);
	}

	void UpdateUserInfo()
	{
		m_labLevel.text = KString.Format("Lv [FFFF00]{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);
		m_labNickName.text = KMonoSingletonGeneratable<KMy>.Instance.User.m_name;

		// The level's span is GetExp(level) minus GetExp(level - 1), and m_exp is shown against
		// that span. For example, if GetExp(4) = 100, GetExp(5) = 250 and m_exp = 60, the label
		// reads "EXP 60 / 150" and the gauge is 0.4.
		int minExp = (int)KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level - 1);
		int maxExp = (int)KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);

		m_labExp.text = KString.Format("EXP {0} / {1}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_exp, maxExp - minExp);

		double exp = (double)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_exp / (maxExp - minExp);
		m_expGauge.value = (float)exp;
	}

	public void MovePortal()
	{
		// Input is blocked before the coroutine starts and stays blocked throughout it, which ends
		// in a scene change.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		StartCoroutine("CoMovePortal");
	}

	IEnumerator CoMovePortal()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// Following is cleared first, so the champion's position is driven only by the lerps
		// below.
		champ.SetFollow(null);

		// 시작위치 설정 및 방향 전환
		champ.Avatar.SetAnimation("run", true, 1.0f, 0.08f, false);
		Transform portal = KMonoSingletonGeneratable<KMapManager>.Instance.GetPortalTransform();
		Vector3 start = champ.TM.position;
		// The direction is normalized before LookRotation so the champion faces the portal.
		Vector3 direction = portal.position - champ.TM.position;
		direction.Normalize();

		float accumTime = 0.0f;
		float moveTime = 1.0f;
		float t = 0.0f;
		champ.TM.rotation = Quaternion.LookRotation(direction);

		// Start positions are stored per mercenary index. The lerp loop reads petStarts[i], so the
		// mercenary list must keep its length and order while this coroutine runs.
		List<Vector3> petStarts = new List<Vector3>();

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.Avatar.SetAnimation("run", true, 1.0f, 0.08f, true);

			Vector3 petStart = mercenary.TM.position;
			petStarts.Add(petStart);

			Vector3 petDirection = portal.position - mercenary.TM.position;
			mercenary.TM.rotation = Quaternion.LookRotation(petDirection);
		}

		// 1초동안 직선으로 이동
		while (t < 1.0f)
		{
			accumTime += KTime.deltaTime;
			// With a move time of 1, t equals the seconds elapsed. Vector3.Lerp clamps t, and the
			// loop exits on the first frame where t reaches 1.
			t = accumTime / moveTime;

			// The portal position is read again on every frame, so the champion tracks the portal
			// if it moves.
			champ.TM.position = Vector3.Lerp(start, portal.position, t);

			for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
			{
				KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
				mercenary.TM.position = Vector3.Lerp(petStarts[i], portal.position, t);
			}

			yield return null;
		}

		// Snaps the champion exactly onto the portal after the last lerp frame, then plays the
		// arrival animation, effect and sound.
		champ.TM.position = portal.position;
		champ.Avatar.SetAnimation("resurrection");
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(champ.gameObject, "vfx/kvfx_resurrection_0001", string.Empty, portal.position, 1.0f, 1.0f, 0.0f, true);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_resurrection_0001");

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			mercenary.Avatar.SetAnimation("stand", true, 1.0f, 0.08f, false);
		}

		// Holds everyone at the portal for one second before they sink.
		yield return new WaitForSeconds(1.0f);

		accumTime = 0.0f;
		t = 0.0f;
		// The sink starts from the champion's current position, and each mercenary sinks straight
		// down 3 units from wherever it stopped.
		start = champ.TM.position;

		Vector3 teleportPos = start;
		teleportPos.y -= 3.0f;

		float teleportTime = 1.0f;

		// The start list is reused for the second phase, refilled in the same index order as the
		// mercenary list.
		petStarts.Clear();

		List<Vector3> petTeleports = new List<Vector3>();

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
		{
			KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];

			Vector3 petStart = mercenary.TM.position;
			petStarts.Add(petStart);

			Vector3 targetPos = new Vector3(petStart.x, petStart.y - 3.0f, petStart.z);
			petTeleports.Add(targetPos);
		}

		// 1초동안 아래로 거꾸러짐.
		while (t < 1.0f)
		{
			accumTime += KTime.deltaTime;
			t = accumTime / teleportTime;

			champ.TM.position = Vector3.Lerp(start, teleportPos, t);

			for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i)
			{
				KUnit mercenary = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
				mercenary.TM.position = Vector3.Lerp(petStarts[i], petTeleports[i], t);
			}

			yield return null;
		}

		// The scene change happens after the sink, once t has reached 1.
		KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.GAME);
	}

	void OnClickCharacter(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICharacter();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	void OnClickGamble(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGamble();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
 	}
	void OnClickStat(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIStat();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
 	}
	void OnClickForge(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIForge();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
 	}
	void OnClickSoldier(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "준비중 입니다.", null, null, false);
	}
	/// <summary>
	/// UI input is blocked first, then the shop list is requested from the network.
	/// </summary>
	void OnClickShop(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	void OnClickTower(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUITower();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	void OnClickBattle(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIDungeon();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	/// <summary>
	/// Entry needs a portal count of at least 1. Otherwise a message box appears, and its OK
	/// callback pops KDungeonWindow and requests the shop list. On success m_actIndex is forced to
	/// 1, the floor is stored, and both stored values are sent in the warp request.
	/// </summary>
	public void EnterWarp(int floorNumber)
	{
		// 소환석 없으면 상점으로 이동
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "던전 입장시 귀환석이 필요합니다.", (sender) => 
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();	
				}, null, false);
			return;
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex = 1;	// 일단 막고;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = floorNumber;
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_WARP(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
	}

	/// <summary>
	/// Same check and state changes as EnterWarp, but it sends the adventure entry request instead
	/// of the warp request.
	/// </summary>
	public void EnterDungeon(int floorNumber)
	{
		// 소환석 없으면 상점으로 이동
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "던전 입장시 귀환석이 필요합니다.", (sender) => 
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();
				}, null, false);
			return;
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex = 1;	// 일단 막고;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = floorNumber;
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_ADVENTURE(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
	}

	void OnClickEvent(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIEvent();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	void OnClickPackageReward(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIPackageReward();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	void OnClickPackage(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_LIST();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	/// <summary>
	/// Unlike EnterDungeon, it leaves m_actIndex unchanged and enters at the stored m_portalFloor,
	/// which it also copies into m_floorNumber.
	/// </summary>
	void OnClickPortal(GameObject go)
	{
		// 소환석 없으면 상점으로 이동
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "던전 입장시 귀환석이 필요합니다.", (sender) => 
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();	
				}, null, false);
			return;
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor;
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_ADVENTURE(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor);
	}

	void OnClickChat(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow.SetActiveMainChatting(true);
	}

	void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelp(1, false);
	}

	void OnClickRank(GameObject go)
	{
		// The rank type is set before the request is sent.
		KMonoSingletonGeneratable<KRankManager>.Instance.CurrentType = eRANK_TYPE.RANK_DUNGEON;
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK();
	}

	void OnClickAchieve(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAchieve();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	void OnClickMail(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MAIL_LIST();
	}

	void OnClickTool(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUISetting();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	void OnClickTest(GameObject go)
	{
		KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.TEST);
	}
}
