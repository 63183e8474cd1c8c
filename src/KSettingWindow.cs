/*
 * Shows a settings window whose sound and music toggles read from and write to the shared settings
 * manager, and whose buttons open the games, coupon and credit screens. Init looks up each widget
 * by name under its named group, attaches the handlers, then loads the current values. The credit
 * button starts a coroutine chain: CoCredit covers the screen, shows the credits and switches
 * music, then CoCreditInput waits for a click, and CoOffCredit reverses the steps. UI input stays
 * blocked from the start of CoCredit until the end of CoOffCredit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using KEngine;

public class KSettingWindow : KWindow
{
    private UIToggle m_tglSound;
    private UIToggle m_tglMusic;
    private UIButton m_btnOtherGames;
    private UIButton m_btnCredit;
    private UIButton m_btnCoupon;
    private UILabel m_labVersion;
    private UILabel m_labID;

	// Use this for initialization
	public override bool Init()
    {
        base.Init();

        //사운드
        GameObject io_sound = KUtil.FindGameObjectByName(gameObject, "sound");
        m_tglSound = KUtil.FindComponentByName<UIToggle>(io_sound, "switch");
        EventDelegate.Add(m_tglSound.onChange, OnChangeSound);

        //music
        GameObject io_music = KUtil.FindGameObjectByName(gameObject, "music");
        m_tglMusic = KUtil.FindComponentByName<UIToggle>(io_music, "switch");
        EventDelegate.Add(m_tglMusic.onChange, OnChangeMusic);

        //company
        GameObject io_company = KUtil.FindGameObjectByName(gameObject, "company");
        m_btnOtherGames = KUtil.FindComponentByName<UIButton>(io_company, "btn");
        UIEventListener.Get(m_btnOtherGames.gameObject).onClick = OnClickOtherGames;

        //dev
        GameObject io_dev = KUtil.FindGameObjectByName(gameObject, "dev");
        m_btnCredit = KUtil.FindComponentByName<UIButton>(io_dev, "btn");
        UIEventListener.Get(m_btnCredit.gameObject).onClick = OnClickCredit;

        //coupon
        GameObject io_coupon = KUtil.FindGameObjectByName(gameObject, "coupon");
        m_btnCoupon = KUtil.FindComponentByName<UIButton>(io_coupon, "btn");
        UIEventListener.Get(m_btnCoupon.gameObject).onClick = OnClickCoupon;

        //account
        GameObject io_account = KUtil.FindGameObjectByName(gameObject, "account");
        m_labVersion = KUtil.FindComponentByName<UILabel>(io_account, "version");
        m_labID = KUtil.FindComponentByName<UILabel>(io_account, "id");

        //초기 값
        m_tglSound.isChecked = KMonoSingletonGeneratable<KSettingManager>.Instance.Sound;
        m_tglMusic.isChecked = KMonoSingletonGeneratable<KSettingManager>.Instance.Music;
        m_labVersion.text = KMonoSingletonGeneratable<KSettingManager>.Instance.Version;
        m_labID.text = KMonoSingletonGeneratable<KSettingManager>.Instance.ID;
		return true;
	}

    public override void Release()
    {
    }

    private void OnChangeSound()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.Sound = m_tglSound.isChecked;
    }

    private void OnChangeMusic()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.Music = m_tglMusic.isChecked;
    }

    private void OnClickOtherGames(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGames();
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
    }

    private void OnClickCredit(GameObject go)
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        // Started by its string name, so the string must match the coroutine method name exactly.
        base.StartCoroutine("CoCredit");
    }

    private void OnClickCoupon(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUICoupon();
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
    }

    private IEnumerator CoCredit()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(1.0f);
        // Blocks UI input until CoOffCredit releases it, so no other button can act during the
        // sequence.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUICredit();
        // Waits three frames after creating the credit window before playing its music and lifting
        // the curtain.
        yield return null;
        yield return null;
        yield return null;
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kcataclysmic_molten_core");
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
        // Waiting for a click starts only after the curtain has lifted, so an early click does not
        // close the credits.
        base.StartCoroutine("CoCreditInput");
    }

    private IEnumerator CoCreditInput()
    {
        // Checks once per frame. Only a press of mouse button 0 ends the loop.
        while(true)
        {
            if(Input.GetMouseButtonDown(0))
            {
                // Ends this loop right after starting the exit sequence, so one click starts
                // CoOffCredit only once.
                base.StartCoroutine("CoOffCredit");
                yield break;
            }

            yield return null;
        }
    }

    private IEnumerator CoOffCredit()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(1.0f);
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
        // Removes the credit window while the curtain hides the screen.
        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KCreditWindow));
        yield return null;
        // Restores the other track before the curtain lifts.
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktavern_loop");
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
    }
}
