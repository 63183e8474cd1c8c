/*
 * Runs the prologue scene. OnEnter clears resources, loads the environment and prologue map, and
 * creates the champion through the current agent zone. The champion's avatar is raised 50 units
 * and its shadow is hidden, and then the zone is initialised. OnEnter then sets up input, camera
 * and music behind the loading window and finally sets m_active. Tick advances the prologue,
 * actor, judge and attack managers only while m_active is set. OnExit clears them and removes
 * input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using GameMessage;
using TypeDefine;
using UnityEngine.SceneManagement;


public class KPrologueScene : KScene
{
    public override IEnumerator OnEnter()
    {
        SceneManager.LoadScene("EMPTY");

        K.MSM<KResourceManager>().Clear();
        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        K.MSM<KGUI>().CreateUILoading();
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());

        yield return StartCoroutine(K.MSM<KMapManager>().CreateEnvironment(false));
        yield return StartCoroutine(K.MSM<KMapManager>().CoCreatePrologue());

        KAgentZone az = K.MSM<KMapManager>().GetCurrentAgentZone();
        // The champion must exist before its avatar and shadow are changed here, and before
        // InitAgentZone runs.
        yield return StartCoroutine(az.CreateChampion());
        K.MSM<KActorManager>().Chamion.Init();
        K.MSM<KActorManager>().Chamion.Avatar.gameObject.transform.localPosition = new Vector3(0, 50, 0);
        K.MSM<KActorManager>().Chamion.Shadow.gameObject.SetActive(false);
        // Unlike the lobby and test scenes, the champion is left on AutoAction.
        K.MSM<KActorManager>().Chamion.AutoAction = true;

        K.MSM<KMapManager>().InitAgentZone();

        yield return StartCoroutine(InitUI());

        K.MSM<KCameraManager>().InitGame();
        K.MSM<KSoundManager>().PlayBGM("kblack_and_white");
        K.MSM<KCameraManager>().SetCameraState(eCAMERA_STATE.GAME);

        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(100.0f);
        while (false == K.MSM<KGUI>().LoadingWindow.IsComplete())
        {
            yield return null;
        }
        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());
        K.MSM<KGUI>().PopWindow();

        // Two empty frames pass between popping the window and lifting the curtain.
        yield return null;
        yield return null;

        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());
        // The prologue manager enters READY just before m_active is set, so its first Tick sees
        // that state.
        K.MSM<KPrologueManager>().ChangeUpdateImmediate(ePROLOGUE_STATE.READY);
        m_active = true;
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }
        K.MSM<KPrologueManager>().Tick();
        K.MSM<KActorManager>().Tick();
        K.MSM<KJudgeManager>().Tick();
        K.MSM<KAttackManager>().Tick();
    }

    public override IEnumerator OnExit()
    {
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
        yield return StartCoroutine(K.MSM<KGUI>().CoInput());
    }

    void RemoveUI()
    {
        K.MSM<KGUI>().RemoveInput();
    }
}
