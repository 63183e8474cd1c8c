/*
 * Drives the dungeon game scene. OnEnter switches to the empty Unity scene and clears the sound
 * and resource managers. It then builds the game world and its UI behind a loading window and
 * curtain, and finally sets m_active. Tick checks m_active before advancing the game, actor, judge
 * and attack managers each frame. OnExit curtains the screen, resets the champion, clears the
 * managers, removes the game windows and input, and clears m_active so Tick stops.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameMessage;

using TypeDefine;
using UnityEngine.SceneManagement;

public class KGameScene : KScene
{

    public override IEnumerator OnEnter()
    {
        // The old Unity scene is replaced by "EMPTY" before the caches are cleared and
        // UnloadUnusedAssets runs, so assets used only by the previous scene can be released.
        SceneManager.LoadScene("EMPTY");

        K.MSM<KSoundManager>().Clear();
        K.MSM<KResourceManager>().Clear();

        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        K.MSM<KGUI>().CreateUILoading();
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());

        // The world is created before InitUI, and both must finish before the camera is
        // initialised.
        yield return StartCoroutine(K.MSM<KGameManager>().CoCreateEverything());
        yield return StartCoroutine(InitUI());

        K.MSM<KCameraManager>().InitGame();

        K.MSM<KSoundManager>().PlayBGM("kblack_and_white");
        K.MSM<KSoundManager>().PlayBGM("kblack_and_white_1");
        // Both tracks are started, and the second is paused at once; only "kblack_and_white" is
        // left unpaused.
        K.MSM<KSoundManager>().PauseBGM("kblack_and_white_1", true);

        K.MSM<KCameraManager>().SetCameraState(eCAMERA_STATE.GAME);

        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(100.0f);
        // The bar is set to 100 and then polled each frame, so the curtain does not move until the
        // loading window reports it is complete.
        while (false == K.MSM<KGUI>().LoadingWindow.IsComplete())
        {
            yield return null;
        }

        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());
        K.MSM<KGUI>().PopWindow(typeof(KLoadingWindow));
        K.MSM<KGUI>().SetBlockNotify(true);

        yield return null;

        // A second unload and collect runs after the loading window is popped, so memory freed by
        // the loading phase is reclaimed before play starts.
        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());
        // The READY state and m_active are set only after the last curtain coroutine ends, so Tick
        // stays a no-op during the whole transition.
        K.MSM<KGameManager>().ChangeUpdateImmediate(eGAME_STATE.READY);
        m_active = true;

        // A nonzero m_currentFloor at entry means a floor was left recorded. The portal button is
        // disabled, the floor is reset to 0, and a simple message is shown.
        if (0 != K.MSM<KMy>().ChampInfo.m_currentFloor)
        {
            K.MSM<KGUI>().GameWindow.SetActivePortalButton(false);
            K.MSM<KMy>().ChampInfo.m_currentFloor = 0;
            K.MSM<KGUI>().AddSimpleMessage("비정상 종료로 인한 던전 재입장", "귀환 할 수 없습니다.");
        }

        K.MSM<KHelpSystem>().CheckHelp(2);
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }
        K.MSM<KGameManager>().Tick();
        K.MSM<KActorManager>().Tick();
        K.MSM<KJudgeManager>().Tick();
        K.MSM<KAttackManager>().Tick();

        // Space spawns a straight missile 0.5 units above the champion, using its rotation. It
        // moves at speed 10, lasts 5 seconds, ignores targets and carries a clone of the
        // mi_sonic_0001 model as its visual.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Vector3 pos = K.MSM<KActorManager>().Chamion.TM.position;
            pos.y += 0.5f;
            KMissile m = K.MSM<KActorManager>().CreateMissile(pos, K.MSM<KActorManager>().Chamion.TM.rotation);
            m.Speed = 10.0f;
            m.ActionPath = string.Empty;
            m.Duration = 5.0f;
            m.IgnoreTarget = true;
            m.SetUpdate(eMISSILE_TYPE.STRAIGHT);
            GameObject visualfx = K.MSM<KResourceManager>().GetClone(KString.Format("model/missile/{0}", "mi_sonic_0001"));
            KUtil.AttachNodeIdentity(m.gameObject, visualfx);
        }
    }

    public override IEnumerator OnExit()
    {
        K.MSM<KSoundManager>().StopBGM(2.0f);
        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());

        // The champion is put back to READY before the managers that own actors, attacks and
        // effects are cleared.
        K.MSM<KActorManager>().Chamion.ChangeUpdateImmediate(eUNIT_STATE.READY);
        K.MSM<KAttackManager>().Clear();
        K.MSM<KActorManager>().Clear();
        K.MSM<KVisualFxManager>().Clear();
        K.MSM<KMapManager>().Clear();

        RemoveUI();
        m_active = false;
        yield return null;
    }

    IEnumerator InitUI()
    {
        yield return StartCoroutine(K.MSM<KGUI>().CoGame());
        yield return StartCoroutine(K.MSM<KGUI>().CoInput());
        // UI input is left blocked once the game and input UIs exist.
        K.MSM<KGUI>().SetBlockUIInput(true);
    }

    void RemoveUI()
    {
        K.MSM<KGUI>().PopWindow(typeof(KBagWindow));
        K.MSM<KGUI>().PopWindow(typeof(KGameWindow));
        K.MSM<KGUI>().RemoveInput();
    }
}
