/*
 * Drives the dungeon and tower HUD from shared game state. Init finds the gauges and the potion
 * and portal buttons, wires the click handlers, hides the tower marker and portal gauge, and shows
 * the champion's current floor. Other code calls the public Update, SetCoolTime, portal and tower
 * setters as values change; UpdateWindow refreshes all the labels and gauges at once. Potion
 * clicks spend one potion through UsePotion, apply its effect to the champion and start that
 * potion's cooldown. The portal click moves the champion into RETURN, and Pause halts KApp until
 * the message box is dismissed.
 */
using UnityEngine;

// 던전, 도전의 탑 전투 화면 (HUD)
public class KGameWindow : KWindow
{
	UISlider		m_hpGauge;
	UILabel			m_labHp;
	UISlider		m_mpGauge;
	UILabel			m_labMp;
	UILabel			m_labLevel;
	UISlider		m_expGauge;
	UILabel			m_labFloor;
	GameObject		m_goChallengeTower;

	UIButton		m_btnHpPotion;
	UILabel			m_labHpPotionCount;
	UISlider		m_hpPotionCoolTime;
	UIButton		m_btnMpPotion;
	UILabel			m_labMpPotionCount;
	UISlider		m_mpPotionCoolTime;

	UIButton		m_btnPortal;
	UILabel			m_labPortalCount;
	UISlider		m_portalGauge;

	UIButton		m_btnBag;
	UIButton		m_btnPause;

	/// <summary>
	/// Set by SetChallengeTower and read by SetActivePortalButton to keep the portal button hidden
	/// in the tower.
	/// </summary>
	bool			m_isChallengeTower = false;
	bool			m_isPause = false;

	public override bool Init()
	{
		base.Init();

		m_hpGauge			= KUtil.FindComponentByName<UISlider>(gameObject, "hp");
		m_labHp				= KUtil.FindComponentByName<UILabel>(gameObject, "hp_text");
		m_mpGauge			= KUtil.FindComponentByName<UISlider>(gameObject, "mp");
		m_labMp				= KUtil.FindComponentByName<UILabel>(gameObject, "mp_text");
		m_labLevel			= KUtil.FindComponentByName<UILabel>(gameObject, "my_level");
		m_expGauge			= KUtil.FindComponentByName<UISlider>(gameObject, "my_exp");
		m_labFloor			= KUtil.FindComponentByName<UILabel>(gameObject, "floor_number");
		m_goChallengeTower	= KUtil.FindGameObjectByName(gameObject, "challenge_tower");

		m_btnHpPotion		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_hp_potion");
		m_labHpPotionCount	= KUtil.FindComponentByName<UILabel>(m_btnHpPotion.gameObject, "hp_potion_count");
		m_hpPotionCoolTime	= KUtil.FindComponentByName<UISlider>(m_btnHpPotion.gameObject, "hp_cooltime");
		m_btnMpPotion		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_mp_potion");
		m_labMpPotionCount	= KUtil.FindComponentByName<UILabel>(m_btnMpPotion.gameObject, "mp_potion_count");
		m_mpPotionCoolTime	= KUtil.FindComponentByName<UISlider>(m_btnMpPotion.gameObject, "mp_cooltime");

		m_btnPortal			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_portal");
		m_labPortalCount	= KUtil.FindComponentByName<UILabel>(m_btnPortal.gameObject, "portal_count");
		m_portalGauge		= KUtil.FindComponentByName<UISlider>(gameObject, "portal_gauge");

		m_btnBag			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_bag");
		m_btnPause			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_pause");

		UIEventListener.Get(m_btnHpPotion.gameObject).onClick	= OnClickHpPotion;
		UIEventListener.Get(m_btnMpPotion.gameObject).onClick	= OnClickMpPotion;
		UIEventListener.Get(m_btnPortal.gameObject).onClick		= OnClickPortal;
		UIEventListener.Get(m_btnBag.gameObject).onClick		= OnClickBag;
		UIEventListener.Get(m_btnPause.gameObject).onClick		= OnClickPause;

		m_goChallengeTower.SetActive(false);
		m_portalGauge.gameObject.SetActive(false);
		// Both cooldown overlays start at 0, meaning no cooldown is running.
		m_hpPotionCoolTime.value = 0.0f;
		m_mpPotionCoolTime.value = 0.0f;

		// The floor label is set once here; later changes come through SetFloor.
		SetFloor(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);

		return true;
	}

	// 로딩창이 닫혀 맨 위 창이 되면 불린다: 씬 진입 때 막아 둔 UI 입력을 푼다.
	public override void UpdateWindow()
	{
		UpdateHP();
		UpdateMP();
		UpdateLevel();
		UpdateHpPotionCount();
		UpdateMpPotionCount();
		UpdatePortalCount();

		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
	}

	public void UpdateHP()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// Skipped while no champion exists, which leaves the previous gauge and text in place.
		if (null == champ)
			return;

		m_hpGauge.value = champ.Ablility.HpRate;
		// Both values are rounded up, so 12.2 of 100 HP shows as 13 / 100, and a champion with any
		// HP left never shows 0.
		m_labHp.text = KString.Format("{0} / {1}", Mathf.CeilToInt(champ.Ablility.m_HP), Mathf.CeilToInt(champ.Ablility.m_maxHP));
	}

	public void UpdateMP()
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if (null == champ)
			return;

		m_mpGauge.value = champ.Ablility.MpRate;
		m_labMp.text = KString.Format("{0} / {1}", Mathf.CeilToInt(champ.Ablility.m_MP), Mathf.CeilToInt(champ.Ablility.m_maxMP));
	}

	public void UpdateLevel()
	{
		KChampionInfo info = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		m_labLevel.text = KString.Format("Lv {0}", info.m_level);

		// The gauge is m_exp divided by the width of the current level's band, GetExp(level) minus
		// GetExp(level - 1). With a band from 100 to 250 and m_exp 75, it reads 0.5; the double
		// cast keeps this from being integer division.
		int minExp = (int)KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(info.m_level - 1);
		int maxExp = (int)KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(info.m_level);
		m_expGauge.value = (float)((double)info.m_exp / (maxExp - minExp));
	}

	public void UpdateHpPotionCount()
	{
		m_labHpPotionCount.text = KMonoSingletonGeneratable<KMy>.Instance.User.GetPotionCount().ToString();
	}

	public void UpdateMpPotionCount()
	{
		m_labMpPotionCount.text = KMonoSingletonGeneratable<KMy>.Instance.User.GetMpPotionCount().ToString();
	}

	public void UpdatePortalCount()
	{
		m_labPortalCount.text = KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount().ToString();
	}

	// 남은 쿨타임 비율 (1 -> 0)
	public void SetCoolTimeHpPotion(float rate)
	{
		m_hpPotionCoolTime.value = rate;
	}

	public void SetCoolTimeMpPotion(float rate)
	{
		m_mpPotionCoolTime.value = rate;
	}

	public void SetActivePortalButton(bool active)
	{
		// In the challenge tower, the button stays hidden whatever active says.
		m_btnPortal.gameObject.SetActive(active && !m_isChallengeTower);
	}

	public void SetVisiblePortalGauge(bool visible)
	{
		// The gauge is reset to 0 on both show and hide, so each new cast starts from empty.
		m_portalGauge.value = 0.0f;
		m_portalGauge.gameObject.SetActive(visible);
	}

	public void SetPortalGauge(float rate)
	{
		m_portalGauge.value = rate;
	}

	public void SetChallengeTower(bool challenge)
	{
		m_isChallengeTower = challenge;
		m_goChallengeTower.SetActive(challenge);
		// This sets the portal button directly and overrides any earlier SetActivePortalButton
		// call.
		m_btnPortal.gameObject.SetActive(!challenge);
	}

	public void SetFloor(int floor)
	{
		m_labFloor.text = KString.Format("{0}층", floor);
	}

	// 일시 정지: 확인을 누르면 다시 진행한다.
	public void Pause()
	{
		// Prevents a second pause box from opening while one is already showing.
		if (m_isPause)
			return;

		m_isPause = true;
		KMonoSingleton<KApp>.Instance.Pause();
		// OnResume is passed for both message box callbacks, so either way of dismissing the box
		// resumes KApp.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "일시 정지", "확인을 누르면 게임을 계속합니다.", OnResume, OnResume);
	}

	void OnResume(GameObject go)
	{
		m_isPause = false;
		KMonoSingleton<KApp>.Instance.Execute();
	}

	// 챔피언이 죽었을 때 (던전): 서버 부활 또는 마을 귀환
	public void ShowResurrection()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, "알  림", "부활 하시겠습니까?\n\n취소하면 마을로 귀환합니다.", OnClickResurrection, OnClickReturnLobby);
	}

	void OnClickResurrection(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RESURRECTION();
	}

	void OnClickReturnLobby(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RETURN_LOBBY();
	}

	void OnClickPause(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		Pause();
	}

	void OnClickBag(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBag();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	// 귀환석으로 마을 귀환: 챔피언이 RETURN 상태로 캐스팅 후 REQ_PORTAL
	void OnClickPortal(GameObject go)
	{
		// 첫 귀환 안내(KGuideSystem이 붙인 손가락) 중이면 안내를 끝내고 게임을 다시 진행한다.
		GameObject goFinger = KUtil.FindGameObjectByName(m_btnPortal.gameObject, "ui_finger(Clone)");
		// After the guide is cleared, the click still goes on to the normal portal checks below.
		if (null != goFinger)
		{
			NGUITools.Destroy(goFinger);
			KMonoSingletonGeneratable<KGuideSystem>.Instance.GuideUserPortal = 1;
			KMonoSingleton<KApp>.Instance.Execute();
		}

		// This only checks the count; no return stone is removed here.
		if (KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "귀환석이 없습니다.", null, null, false);
			return;
		}

		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// A click while the champion cannot be controlled or is already in RETURN does nothing and
		// plays no sound.
		if (false == champ.IsPossibleControl() || eUNIT_STATE.RETURN == champ.CurrentState)
			return;

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		champ.SetNextState(eUNIT_STATE.RETURN);
	}

	void OnClickHpPotion(GameObject go)
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// A running cooldown or a dead champion blocks the click before any potion is spent.
		if (champ.Ablility.m_coolTimeHpPotion > 0.0f || champ.Ablility.m_HP <= 0.0f)
			return;

		// UsePotion runs first, so nothing is healed when no such item is held.
		if (false == UsePotion(900004))
			return;

		float hp = KUtil.GetPercentValue(champ.Ablility.m_maxHP, champ.Ablility.m_potionRecoveryPer);
		// Heals by the amount KUtil.GetPercentValue derives from max HP and m_potionRecoveryPer,
		// rounded up.
		champ.SetRecoveryHP(Mathf.CeilToInt(hp));
		UpdateHP();
		UpdateHpPotionCount();

		// Starts the cooldown at DEFINE.COOLTIME_POTION with the overlay full.
		champ.Ablility.m_coolTimeHpPotion = DEFINE.COOLTIME_POTION;
		SetCoolTimeHpPotion(1.0f);
	}

	void OnClickMpPotion(GameObject go)
	{
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// The MP potion is refused when HP, not MP, is 0 or less.
		if (champ.Ablility.m_coolTimeMpPotion > 0.0f || champ.Ablility.m_HP <= 0.0f)
			return;

		if (false == UsePotion(900006))
			return;

		// Fills MP to its max outright and refreshes the overhead bar as well as the HUD.
		champ.Ablility.m_MP = champ.Ablility.m_maxMP;
		champ.Avatar.SetMpbarValue(champ.Ablility.MpRate);
		UpdateMP();
		UpdateMpPotionCount();

		champ.Ablility.m_coolTimeMpPotion = DEFINE.COOLTIME_POTION;
		SetCoolTimeMpPotion(1.0f);
	}

	// 포션(itemIndex) 하나를 창고에서 빼고 서버에 알린다. 없으면 false.
	bool UsePotion(int itemIndex)
	{
		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(itemIndex);
		if (null == item)
			return false;

		// The local count drops before the server is told. For example, a count of 1 reaches 0 and
		// the item leaves the warehouse, but its m_ID is still sent below.
		--item.m_count;
		if (item.m_count < 1)
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");
		// Sent on every successful use, carrying the item's id and its index.
		KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, itemIndex);
		return true;
	}
}
