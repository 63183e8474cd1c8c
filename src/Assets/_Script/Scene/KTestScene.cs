/*
 * Sets up a test arena. OnEnter clears resources, builds the game and input UI, loads the test
 * zone, and places a champion at the zone's start gate and one monster at its current gen point.
 * It then starts the camera and music, sets m_active, and activates input. Tick advances the test,
 * actor, judge and attack managers while m_active is set. OnExit clears them and removes the game
 * window and input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using GameMessage;
using TypeDefine;
using UnityEngine.SceneManagement;


public class KTestScene : KScene
{
    /// <summary>
    /// Spawn objects taken from the current agent zone; they are read only during OnEnter.
    /// </summary>
    GameObject m_goChampSpot;
    GameObject m_goMonsterSpot;

    public override IEnumerator OnEnter()
    {
        SceneManager.LoadScene("EMPTY");

        K.MSM<KResourceManager>().Clear();

        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        K.MSM<KGUI>().CreateUILoading();
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());

        yield return StartCoroutine(InitUI());
        // Notifications are blocked from the start of loading, right after the UI is created.
        K.MSM<KGUI>().SetBlockNotify(true);
        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(10.0f);
        yield return StartCoroutine(K.MSM<KMapManager>().CreateEnvironment(false));
        yield return StartCoroutine(K.MSM<KMapManager>().CoCreateTestZone());

        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(40.0f);
        KAgentZone az = K.MSM<KMapManager>().GetCurrentAgentZone();
        m_goChampSpot = az.GetStartGate();
        m_goMonsterSpot = az.GetCurrentGenPoint();

        Vector3 pos = m_goChampSpot.transform.position; 
        // The champion and the monster both face the direction (1, 0, -1) through LookRotation.
        // The champion is set to STAND, with bars and auto action off.
        K.MSM<KActorManager>().CreateChampion(K.MSM<KMy>().ChampInfo, pos, Quaternion.LookRotation( new Vector3( 1, 0, -1 ) ));
        K.MSM<KActorManager>().Chamion.Init();
        K.MSM<KActorManager>().Chamion.ChangeUpdateImmediate(eUNIT_STATE.STAND);
        K.MSM<KActorManager>().Chamion.Avatar.SetVisibleHpBar(false);
        K.MSM<KActorManager>().Chamion.Avatar.SetVisibelMpBar(false);
        K.MSM<KActorManager>().Chamion.AutoAction = false;

        // One monster is spawned at the gen point with NORMAL grade, and its shadow is switched
        // on.
        KMonster mon = K.MSM<KActorManager>().CreateMonster(1, 999908, m_goMonsterSpot.transform.position, Quaternion.LookRotation( new Vector3( 1, 0, -1 ) ) , eUNIT_GRADE.NORMAL);
        mon.Shadow.gameObject.SetActive(true);
        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(60.0f);
        

        K.MSM<KCameraManager>().InitGame();
        K.MSM<KCameraManager>().SetCameraState(eCAMERA_STATE.GAME);

        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(100.0f);

        // Loading finishes only when the window reports complete after the value of 100 is set.
        while (false == K.MSM<KGUI>().LoadingWindow.IsComplete())
        {
            yield return null;
        }

        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());
        K.MSM<KGUI>().PopWindow(typeof(KLoadingWindow));
        yield return null;
        yield return null;

        K.MSM<KSoundManager>().PlayBGM("kblack_and_white");
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());

        m_active = true;
        // The input system is activated only after m_active is set, so input handling starts
        // together with Tick.
        K.MSM<KInputSystem>().SetActive(true);
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        K.MSM<KTestManager>().Tick();
        K.MSM<KActorManager>().Tick();
        K.MSM<KJudgeManager>().Tick();
        K.MSM<KAttackManager>().Tick();
    }

    public override IEnumerator OnExit()
    {
        // The managers are cleared only after the curtain has covered the screen.
        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());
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
    }

    void RemoveUI()
    {
        K.MSM<KGUI>().PopWindow(typeof(KGameWindow));
        K.MSM<KGUI>().RemoveInput();
    }
}
