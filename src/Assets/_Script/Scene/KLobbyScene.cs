/*
 * Builds the town lobby. OnEnter switches to the empty scene, clears caches and resets the current
 * map level. It then loads the lobby UI, environment and town, places the champion and any
 * equipped pet, and waits for the warehouse flag. After that it sets up the camera and removes the
 * loading window. Finally it either runs the normal lobby entry or offers to re-enter the recorded
 * dungeon floor. Tick runs even while OnEnter is still in progress, because it has no m_active
 * check. OnExit only stops the music, curtains the screen and pops the lobby window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using GameMessage;
using TypeDefine;
using UnityEngine.SceneManagement;


public class KLobbyScene :
    KScene
{
    /// <summary>
    /// Seconds left until UpdateChampionMotion plays the stand_s animation. OnEnter sets it to a
    /// random value from 10 to 15, and a value of zero or less stops the countdown.
    /// </summary>
    private float m_specialMotionTime = 0.0f;

    public override IEnumerator OnEnter()
    {
        SceneManager.LoadScene( "EMPTY" );

        K.MSM<KSoundManager>().Clear();
        K.MSM<KResourceManager>().Clear();
        // The current map is set to NONE before assets are unloaded, since no map level is active
        // in the lobby.
        K.MSM<KIOSystem>().CurrentMap = eDYNAMIC_ASSET_LEVEL.NONE;
        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        K.MSM<KGUI>().CreateUILoading();
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());

        yield return StartCoroutine(InitUI());


        // Loading progress is stepped to 10, 40, 60 and 100 as the environment, town, actors and
        // camera are ready.
        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(10.0f);
        yield return StartCoroutine(K.MSM<KMapManager>().CreateEnvironment(false));
        yield return StartCoroutine(K.MSM<KMapManager>().CoCreateTown());
        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(40.0f);

        Vector3 pos = Vector3.zero;
        // The champion starts at the origin, turned 135 degrees about Y, with HP and MP bars,
        // silhouette and auto action off. It follows the map's balloon transform.
        K.MSM<KActorManager>().CreateChampion(K.MSM<KMy>().ChampInfo, pos, Quaternion.Euler(new Vector3(0.0f, 135.0f, 0.0f)));
        K.MSM<KActorManager>().Chamion.Init();
        K.MSM<KActorManager>().Chamion.ChangeUpdateImmediate(eUNIT_STATE.WAIT);
        K.MSM<KActorManager>().Chamion.Avatar.SetVisibleHpBar(false);
        K.MSM<KActorManager>().Chamion.Avatar.SetVisibelMpBar(false);
        K.MSM<KActorManager>().Chamion.Avatar.SHADER.SetActiveSilhouette(false);
        K.MSM<KActorManager>().Chamion.AutoAction = false;
        K.MSM<KActorManager>().Chamion.SetFollow(K.MSM<KMapManager>().GetBallonTransform());

        yield return null;

        // Same pet spawn as CreatePet: only when a pet is equipped, at pet transform 1, facing 135
        // degrees, with auto action off.
        W2MercenaryInfo petInfo = K.MSM<KMy>().User.GetEquipPet();
        if (null != petInfo)
        {
            Transform followpet = K.MSM<KMapManager>().GetPetTransform(1);
            KPet pet = K.MSM<KActorManager>().CreatePet((int)petInfo.m_level, (int)petInfo.m_unitIndex, followpet.transform.position, Quaternion.Euler(new Vector3(0.0f, 135.0f, 0.0f)));
            pet.AutoAction = false;
        }

        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(60.0f);

        // Waits frame by frame while m_updateWarehouse is true, so the lobby window is not updated
        // until that flag clears.
        while (K.MSM<KMy>().User.m_updateWarehouse)
        {
            yield return null;
        }

        K.MSM<KCameraManager>().InitGame();
        K.MSM<KCameraManager>().SetCameraState(eCAMERA_STATE.LOBBY_READY);
        K.MSM<KCameraManager>().SetCameraTarget(K.MSM<KMapManager>().GetBallonTransform());

        K.MSM<KGUI>().LobbyWindow.UpdateWindow();
        K.MSM<KGUI>().LoadingWindow.SetLoadingPercent(100.0f);
        while (false == K.MSM<KGUI>().LoadingWindow.IsComplete())
        {
            yield return null;
        }
        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());

        K.MSM<KGUI>().PopWindow(typeof(KLoadingWindow));
        // Everything is blocked here; UI input is unblocked only after the one-second wait near
        // the end of OnEnter.
        K.MSM<KGUI>().SetAllBlock(true);
        yield return null;

        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
        yield return null;

        K.MSM<KSoundManager>().PlayBGM("ktavern_loop");
        K.MSM<KMy>().User.CheckEquipPet();
        yield return StartCoroutine(K.MSM<KGUI>().CoOffScreenCurtain());
        K.MSM<KBillingSystem>().CheckPurchase();

        // Floor 0 is a normal entry: the inventory UI opens only when the inventory has items, and
        // help 1 is checked. Any other floor shows a message box whose callback calls EnterDungeon
        // with that floor.
        if (0 == K.MSM<KMy>().ChampInfo.m_currentFloor)
        {
            if (0 < K.MSM<KMy>().ChampInfo.m_inventory.Count)
            {
                K.MSM<KGUI>().CreateUIInventory();
            }

            K.MSM<KHelpSystem>().CheckHelp(1);
        }
        else
        {
            //비정상 종료시 시작하는 화면
            K.MSM<KGUI>().ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "비정상 종료로 인한 던전데이터가 존재합니다.\n\n해당 층으로 이동합니다.", delegate (GameObject sender)
            {
                //Client Crash Recover....
                K.MSM<KGUI>().LobbyWindow.EnterDungeon(K.MSM<KMy>().ChampInfo.m_currentFloor);
            }, null, false);
        }

        // After one second, UI input is unblocked and the camera moves from LOBBY_READY to LOBBY.
        yield return new WaitForSeconds(1.0f);
        K.MSM<KGUI>().SetBlockUIInput(false);
        K.MSM<KCameraManager>().SetCameraState(eCAMERA_STATE.LOBBY);


        // Only paying users may use auto skill. For others, both the permission and the setting
        // are switched off, so a saved setting cannot stay on.
        if (K.MSM<KMy>().User.m_paymentUser )
        {
            K.MSM<KSettingManager>().AutoSkillEnable = true;
        }
        else
        {
            K.MSM<KSettingManager>().AutoSkillEnable = false;
            K.MSM<KSettingManager>().AutoSkill = false;
        }

        m_specialMotionTime = UnityEngine.Random.Range(10.0f, 15.0f);
    }

    public override void Tick()
    {
        K.MSM<KActorManager>().Tick();

        // The null check is needed because Tick can run before InitUI has created the lobby
        // window.
        if (null != K.MSM<KGUI>().LobbyWindow)
        {
            K.MSM<KGUI>().LobbyWindow.UpdateBanner();
        }
    }

    public override IEnumerator OnExit()
    {
        K.MSM<KSoundManager>().StopBGM(2.0f);
        yield return StartCoroutine(K.MSM<KGUI>().CoOnScreenCurtain());
        RemoveUI();

        yield return null;
    }

    IEnumerator InitUI()
    {
        K.MSM<KGUI>().CreateUILobby();
        K.MSM<KGUI>().CreateUIChatting();
        K.MSM<KGUI>().CreateUIQuest();
        K.MSM<KGUI>().SetAllBlock(true);
        yield return null;
    }

    void RemoveUI()
    {
        K.MSM<KGUI>().PopWindow(typeof(KLobbyWindow));
    }

    /// <summary>
    /// Example: with 0.3 seconds left and a deltaTime of 0.5, the timer becomes -0.2. The champion
    /// then plays stand_s, and the timer is reset to a new random value from 10 to 15.
    /// </summary>
    void UpdateChampionMotion()
    {
        if (0.0f >= m_specialMotionTime)
        {
            return;
        }
        m_specialMotionTime -= KTime.deltaTime;

        if (0.0f > m_specialMotionTime)
        {
            K.MSM<KActorManager>().Chamion.Avatar.SetAnimation("stand_s");
            m_specialMotionTime = UnityEngine.Random.Range(10.0f, 15.0f);
        }
    }

    /// <summary>
    /// Repeats OnEnter's pet spawn so a pet can be created after entry. Nothing happens when no pet
    /// is equipped.
    /// </summary>
    public void CreatePet()
    {
        W2MercenaryInfo petInfo = K.MSM<KMy>().User.GetEquipPet();
        if (null != petInfo)
        {
            Transform followpet = K.MSM<KMapManager>().GetPetTransform(1);
            KPet pet = K.MSM<KActorManager>().CreatePet((int)petInfo.m_level,(int) petInfo.m_unitIndex, followpet.transform.position, Quaternion.Euler(new Vector3(0.0f, 135.0f, 0.0f)));
            pet.AutoAction = false;
        }
    }
}
