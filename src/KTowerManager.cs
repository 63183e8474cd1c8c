/*
 * Runs a tower-floor battle as a state machine. CoCreateEverything builds the map, champion and
 * monsters for the next floor; afterwards each Tick applies any pending state change and then
 * calls DoFsmUpdate. Changes are only requested through SetNextState and take effect in
 * ChangeUpdate, which rebinds the three public delegates for the new state. The handlers chain the
 * flow: READY_ENTER spawns the champion and starts a coroutine that requests PLAY, PLAY_UPDATE
 * reads input and requests CLEAR or FAIL, and those wait four seconds before requesting END, their
 * exit handlers reporting the result to the server.
 */
using UnityEngine;
using System;
using System.Collections;
/// <summary>
/// KTowerManager 타워 관련 정보 처리
/// </summary>
public class KTowerManager : KMonoSingletonGeneratable<KTowerManager>
{
    #region Members

    /// <summary>
    /// Both start at the enum's default value, so requesting that same state triggers no transition
    /// and no ENTER call.
    /// </summary>
    eTOWER_STATE m_currentState;
    eTOWER_STATE m_nextState;

    /// <summary>
    /// Start as no-ops so Tick and the first ChangeUpdate can call them before any state has been
    /// entered.
    /// </summary>
    public Action DoFsmEnter = Ktl.DoNothing;
    public Action DoFsmUpdate = Ktl.DoNothing;
    public Action DoFsmExit = Ktl.DoNothing;

    Vector3 m_controlDirection;

    float m_accumTime;

    #endregion

    #region Methods

    /// <summary>
    /// Write-only; UpdateControll overwrites the value whenever a drag steers the whirlwind.
    /// </summary>
    public Vector3 ControlDirection
    {
        set { m_controlDirection = value; }
    }

    public bool Init()
    {
        return true;
    }

    public void Tick()
    {
        // The pending change is applied before the update, so a state requested during the
        // previous frame gets its ENTER before its first UPDATE.
        ChangeUpdate();  //@ 상태 업데이트
        DoFsmUpdate();
    }

    public IEnumerator CoCreateEverything()
    {
        //! 정보 가져오기
        int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor + 1;
        // floor is the recorded challenge floor plus one, e.g. a stored 4 loads floor 5;
        // CLEAR_EXIT and FAIL_EXIT compute the same value when reporting.
        KTowerData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetTowerData(floor);
        // Environment, then tower, then champion, then monsters: each step is awaited, and the
        // loading bar is set to 40, 60 and 80 percent between them.
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(isGlobal : false));
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateTower());
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(40f);
        //! 캐릭터 생성
        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        yield return StartCoroutine(az.CreateChampion());
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Init();
        //! 캐릭터를 가장 안쪽으로 안보이게 이동시킴
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(1);
        // The avatar is placed 3 units below its parent and its shadow is hidden, so the champion
        // starts out of sight.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.gameObject.transform.localPosition = new Vector3(0, -3f, 0);
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Shadow.gameObject.SetActive(false);
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = true;
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.rotation = Quaternion.Euler(0, 135, 0); //@ 180, 135, 90, 45
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60f);
        yield return StartCoroutine(az.CreateTowerMonsters(floor));
        // Reads the last entry of m_units, so at least one unit must exist after monster creation
        // or the index throws ArgumentOutOfRangeException; its stats are posted as a debug chat
        // line.
        KUnit _lastUnit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count -1];
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("몬스터 HP = {0}, ATK = {1} - {2}, DEF ={3}", new object[] { _lastUnit.Ablility.m_maxHP, _lastUnit.Ablility.m_attackMinDamage, _lastUnit.Ablility.m_attackMaxDamage, _lastUnit.Ablility.m_defense }));
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80f);
        yield return null;
    }

    //! 행동에 대한 입력을 담당
    void UpdateControll()
    {
        KChampion _champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (!_champ.IsPossibleControl())
            return;

        if (!_champ.IsWhirlwind())
        {
            //! 눌림 상태라면
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                //! 회오리치기 가능
                if (_champ.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP)
                    return;

                _champ.IsManualControl = true;
                _champ.SetNextState(eUNIT_STATE.SKILL);
            }
        }
        else
        {
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                _champ.CancelAutoSkill();
                _champ.IsManualControl = true;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
            // A release ends the whirlwind and clears manual control; a held press that is also
            // dragged steers it along the camera's ground-plane direction.
            if (!KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                _champ.CancelSkill();
                _champ.IsManualControl = false;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
            else if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDrag)
            {
                _champ.CancelAutoSkill();
                _champ.IsManualControl = true;
                Vector3 _cameraForward = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
                _cameraForward.y = 0;
                Quaternion _cameraRotation = Quaternion.LookRotation(_cameraForward);
                m_controlDirection =
                    _cameraRotation
                    * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
                m_controlDirection.Normalize();
                _champ.SkillMoveDirection = m_controlDirection;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
        }
    }

    public void Pause()
    {
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.Pause();
    }
    #region State

    //! 상태 변경
    public void SetNextState(eTOWER_STATE state)
    {
        // Only records the request; the change happens on the next ChangeUpdate, and a later call
        // in the same frame overwrites an earlier one.
        m_nextState = state;
    }

    //! 상태 변경
    public void ChangeUpdate()
    {
        //! 현재 상태가 변경 하고자 하는 상태와 동일할 경우 반환
        if (m_nextState == m_currentState)
            return;

        //! 변경 하고자 하는 상태로 변경
        m_currentState = m_nextState;

        //! 현재 상태 종료 이벤트 호출
        DoFsmExit();
        //! 상태별 함수를 대리자에 저장
        DoFsmEnter = Ktl.ConfigureDelegate<Action, KTowerManager, eTOWER_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
        // DoFsmExit was called before these reassignments, so it still ran the previous state's
        // exit; each delegate is built from this instance, the phase name and the new state, with
        // Ktl.DoNothing given as the fallback.
        DoFsmUpdate = Ktl.ConfigureDelegate<Action, KTowerManager, eTOWER_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<Action, KTowerManager, eTOWER_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);
        //! 상태 변경 시작
        DoFsmEnter();
    }


    //! 상태를 강제로 변경할 때 쓰는 함수
    public void ChangeUpdateImmediate(eTOWER_STATE state)
    {
        // Runs the transition at once instead of waiting for the next Tick.
        SetNextState(state);
        ChangeUpdate();
    }

    protected virtual void READY_ENTER()
    {
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
        StartCoroutine("CoStartFX");
        StartCoroutine("CoPetGen");
    }

    protected virtual void READY_UPDATE()
    {

    }

    protected virtual void READY_EXIT()
    {

    }

    IEnumerator CoStartFX()
    {
        yield return new WaitForSeconds(1f);
        while (true)
        {
            // Polls every frame until the champion has left both GEN and READY, then requests
            // PLAY.
            if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.GEN
                && KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.READY
                )
                break;
            yield return null;
        }
        SetNextState(eTOWER_STATE.PLAY);
    }

    IEnumerator CoPetGen()
    {
        yield return new WaitForSeconds(1f);
        // Spawns mercenaries one second apart, e.g. three of them enter GEN at 1, 2 and 3 seconds
        // after READY_ENTER; the count is read again on each iteration.
        for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; i++)
        {
            KUnit _pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
            _pet.SetNextState(eUNIT_STATE.GEN);
            yield return new WaitForSeconds(1f);
        }
    }

    protected virtual void PLAY_ENTER()
    {
        // Input is enabled only while PLAY is active; PLAY_EXIT disables it again.
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);
    }

    protected virtual void PLAY_UPDATE()
    {
        //@ 조종 함수 호출
        UpdateControll();
        //! 이김
        if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy())
        {
            // Victory is checked first, so if every enemy and the champion die in the same frame
            // the result is CLEAR.
            SetNextState(eTOWER_STATE.CLEAR);
        }
        else if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie())
        {
            SetNextState(eTOWER_STATE.FAIL);
        }
    }

    protected virtual void PLAY_EXIT()
    {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
    }

    protected virtual void END_ENTER()
    {

    }

    protected virtual void END_UPDATE()
    {

    }

    protected virtual void END_EXIT()
    {

    }

    protected virtual void CLEAR_ENTER()
    {
        KChampion _champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        //! 스킬 초기화
        if (_champ.IsWhirlwind())
        {
            // A running whirlwind is cancelled before auto action is turned off.
            _champ.CancelSkill();
        }
        //! 캐릭터 멈춤
        _champ.AutoAction = false;
        m_accumTime = 0f;
        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage("CONGRATULATION!!", "MISSION CLEAR");
        // CoWait requests END after four seconds, which runs CLEAR_EXIT and sends the cleared
        // result.
        StartCoroutine("CoWait");
    }

    protected virtual void CLEAR_UPDATE()
    {
    }

    protected virtual void CLEAR_EXIT()
    {
        int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor + 1;
        // Reports the floor as cleared (true); FAIL_EXIT sends the same request with false.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_TOWER(floor, true);
    }

    IEnumerator CoWait()
    {
        yield return new WaitForSeconds(4f);
        SetNextState(eTOWER_STATE.END);
    }

    protected virtual void FAIL_ENTER()
    {
        m_accumTime = 0f;
        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, "MISSION FAILED");
        StartCoroutine("CoWait");
    }

    protected virtual void FAIL_UPDATE()
    {
    }

    protected virtual void FAIL_EXIT()
    {
        int floor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor + 1;
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LEAVE_TOWER(floor, false);
    }

    #endregion
    #endregion
}
