/*
 * Runs the dungeon floor flow as a state machine that Tick drives. Each call first applies any
 * state queued with SetNextState, which swaps in that state's ENTER, UPDATE and EXIT handlers, and
 * then runs the current UPDATE handler. READY brings in the champion, the first monsters and then
 * the pets, and FLOOR_PLAY handles input, death, zone changes and the clear check. FLOOR_CLEAR
 * reports to the server, FLOOR_NEXT rebuilds the next floor and returns to READY, and FLOOR_DIE
 * shows the resurrection prompt. FLOOR_PLAY_UPDATE and DestoryEnemy share zone spawning through
 * m_createMonster and m_zone.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TypeDefine;
/// <summary>
/// KGameManager 던전 층 진행 (층 생성, 전투, 층 클리어, 다음 층, 사망/부활/귀환)
/// </summary>
public class KGameManager : KMonoSingletonGeneratable<KGameManager>
{
    #region Members

    /// <summary>
    /// Both states start at the enum's default value, so no handler runs until SetNextState names a
    /// different state. A differing m_nextState is the only thing that triggers a transition.
    /// </summary>
    eGAME_STATE m_currentState;
    eGAME_STATE m_nextState;

    /// <summary>
    /// Handlers for the current state. They start as Ktl.DoNothing, and ChangeUpdate replaces all
    /// three on every transition.
    /// </summary>
    public Action DoFsmEnter = Ktl.DoNothing;
    public Action DoFsmUpdate = Ktl.DoNothing;
    public Action DoFsmExit = Ktl.DoNothing;

    /// <summary>
    /// The last drag direction in world space, already rotated by the camera's flattened heading.
    /// It is only rewritten while the player drags during a whirlwind.
    /// </summary>
    Vector3 m_controlDirection;

    //! 서버가 알려준 이번 층 몬스터들의 등급과 드랍 아이템 (젠 순서대로 꺼내 쓴다)
    Queue<W2MonsterInfo> m_monsterInfos = new Queue<W2MonsterInfo>();

    //! 몬스터를 만든 구역, 몬스터 생성 중 여부
    KAgentZone m_zone;
    /// <summary>
    /// True while CoCreateMonsters runs. It stops a second spawn from overlapping, and it keeps
    /// FLOOR_PLAY_UPDATE from treating a zone as finished in the middle of a spawn.
    /// </summary>
    bool m_createMonster = false;

    #endregion

    #region Methods

    public eGAME_STATE CurrentState
    {
        get { return m_currentState; }
    }

    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// The transition runs before the update, so a state set during the previous update has its
    /// ENTER run and then its first UPDATE, both in this same call.
    /// </summary>
    public void Tick()
    {
        ChangeUpdate();  //@ 상태 업데이트
        DoFsmUpdate();
    }

    public void AddMonsterInfo(W2MonsterInfo info)
    {
        m_monsterInfos.Enqueue(info);
    }

    /// <summary>
    /// Returns infos in the order they were added. An empty queue gives null rather than throwing.
    /// </summary>
    public W2MonsterInfo PopMonsterInfo()
    {
        if (m_monsterInfos.Count == 0)
            return null;
        return m_monsterInfos.Dequeue();
    }

    public void ClearMonsterInfo()
    {
        m_monsterInfos.Clear();
    }

    //! 살아있는 적이 있는가 (방금 만든 몬스터도 본다: KActorManager.IsAllDieEnemy 는 다음 Tick 에야 안다)
    public bool HasLiveEnemy()
    {
        KActorManager actorManager = KMonoSingletonGeneratable<KActorManager>.Instance;
        for (int i = 0; i < actorManager.m_units.Count; i++)
        {
            KUnit unit = actorManager.m_units[i];
            // Any unit whose team differs from the champion's counts as an enemy, so one living
            // unit of another team is enough to return true.
            if (unit.Team != actorManager.Chamion.Team && !unit.IsDie())
                return true;
        }
        return false;
    }

    //! 적이 죽을 때 (KMonster.DoDestory): 살아있는 적이 없으면 현재 구역의 다음 젠 위치에 몬스터를 만든다
    public void DestoryEnemy()
    {
        // Only the death of the last enemy leads to a spawn. While others live nothing happens,
        // and a missing or already cleared zone also stops here.
        if (HasLiveEnemy())
            return;

        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        if (null == az || az.IsClear())
            return;
        // If two enemies die in the same frame, both calls reach this line. The second coroutine
        // finds m_createMonster already set, because a started coroutine runs synchronously up to
        // its first yield.
        StartCoroutine(CoCreateMonsters());
    }

    IEnumerator CoCreateMonsters()
    {
        if (m_createMonster)
            yield break;
        // The flag is set before the first yield and cleared after the zone's CreateMonsters
        // finishes. The zone is looked up when the coroutine starts; it is not taken from m_zone.
        m_createMonster = true;
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone().CreateMonsters());
        m_createMonster = false;
    }

    public IEnumerator CoCreateEverything()
    {
        KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        // The floor is built first because the champion whose abilities are reset below is the one
        // CoCreateFloor sets up. The loading bar moves to 60 and then to 80 as each step ends.
        yield return StartCoroutine(CoCreateFloor());
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(60f);
        //! 마을에서 들어올 때는 체력/마나/버프를 새로 채운다
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(champInfo.m_index);
        KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent(80f);
        yield return null;
    }

    //! 현재 층의 맵(구역들), 캐릭터, 펫을 만든다. 몬스터는 READY 에서 첫 젠 위치에 만든다.
    IEnumerator CoCreateFloor()
    {
        // The attack and actor managers are emptied before anything loads, so units and attacks
        // from the previous floor do not carry over.
        KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
        KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CreateEnvironment(isGlobal : false));
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateDugeon());
        // The current zone is fetched only after InitAgentZone, and monsters, champion and pet are
        // all loaded into that zone.
        KMonoSingletonGeneratable<KMapManager>.Instance.InitAgentZone();

        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        yield return StartCoroutine(az.LoadMonster());
        yield return StartCoroutine(az.CreateChampion());
        KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        champ.Init();
        //! 포탈에서 올라오도록 캐릭터를 바닥 아래에 숨긴다
        champ.Avatar.gameObject.transform.localPosition = new Vector3(0, -3f, 0);
        champ.Shadow.gameObject.SetActive(false);
        champ.AutoAction = true;
        yield return StartCoroutine(az.CreatePet());
        // Recording the starting zone here keeps FLOOR_PLAY_UPDATE from seeing it as a newly
        // entered zone and spawning a second time, since READY_ENTER already spawns its first
        // monsters.
        m_zone = az;
    }

    //! 행동에 대한 입력을 담당 (프롤로그도 쓴다)
    public void UpdateControll()
    {
        KChampion _champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (!_champ.IsPossibleControl())
            return;

        // Outside a whirlwind, a press starts one only when MP is at least
        // DEFINE.REQUIRE_WHIRLWIND_MP. With less MP the press is ignored.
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
            // Inside a whirlwind, a press takes manual control and cancels the automatic skill,
            // and a release cancels the skill and hands control back. The offset is copied in both
            // cases.
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                _champ.CancelAutoSkill();
                _champ.IsManualControl = true;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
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
                // A drag also steers. The input direction is rotated by the camera's heading with
                // its vertical part removed, so dragging up moves the champion along where the
                // camera looks on the ground.
                Vector3 _cameraForward = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
                _cameraForward.y = 0;
                Quaternion _cameraRotation = Quaternion.LookRotation(_cameraForward);
                m_controlDirection =
                    _cameraRotation
                    * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
                // Normalized so that only the direction reaches SkillMoveDirection. The input
                // Offset is passed separately.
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
    public void SetNextState(eGAME_STATE state)
    {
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
        DoFsmEnter = Ktl.ConfigureDelegate<Action, KGameManager, eGAME_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
        // DoFsmExit was called before these reassignments, so it ran the previous state's EXIT
        // handler. Ktl.DoNothing is passed as the fallback for each handler of the new state.
        DoFsmUpdate = Ktl.ConfigureDelegate<Action, KGameManager, eGAME_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<Action, KGameManager, eGAME_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);
        //! 상태 변경 시작
        DoFsmEnter();
    }

    //! 상태를 강제로 변경할 때 쓰는 함수
    public void ChangeUpdateImmediate(eGAME_STATE state)
    {
        // Runs the exit and enter handlers at once instead of waiting for the next Tick.
        SetNextState(state);
        ChangeUpdate();
    }

    protected virtual void READY_ENTER()
    {
        // The floor label reads the saved floor number, which CoNextFloor raises before it returns
        // to READY.
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetFloor(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
        StartCoroutine(CoCreateMonsters());
        // The champion's entrance and the pets' entrance run in parallel. The game stays in READY
        // until CoStartFX moves it on.
        StartCoroutine("CoStartFX");
        StartCoroutine("CoPetGen");
    }

    IEnumerator CoStartFX()
    {
        // After a fixed one-second wait, the loop checks every frame and leaves as soon as the
        // champion is in neither GEN nor READY.
        yield return new WaitForSeconds(1f);
        while (true)
        {
            if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.GEN
                && KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState != eUNIT_STATE.READY
                )
                break;
            yield return null;
        }
        SetNextState(eGAME_STATE.FLOOR_PLAY);
    }

    IEnumerator CoPetGen()
    {
        yield return new WaitForSeconds(1f);
        // Pets come in one second apart, starting one second after READY. With three pets they
        // appear at 1, 2 and 3 seconds.
        for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; i++)
        {
            KUnit _pet = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
            _pet.SetNextState(eUNIT_STATE.GEN);
            yield return new WaitForSeconds(1f);
        }
    }

    protected virtual void FLOOR_PLAY_ENTER()
    {
        // Turns UI input back on and enables the control input that FLOOR_PLAY_EXIT switches off
        // again.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);
    }

    protected virtual void FLOOR_PLAY_UPDATE()
    {
        //@ 조종 함수 호출
        UpdateControll();

        // Death is checked after control input and before any zone logic, so a dead champion moves
        // to FLOOR_DIE without triggering a spawn or a clear.
        KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (champ.IsDie())
        {
            SetNextState(eGAME_STATE.FLOOR_DIE);
            return;
        }

        //! 다음 구역에 들어서면 그 구역의 첫 몬스터를 만든다
        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        if (az != m_zone)
        {
            m_zone = az;
            StartCoroutine(CoCreateMonsters());
            // Returning skips the clear check for this frame. The spawn just started has already
            // set m_createMonster, which blocks the check on later frames until it ends.
            return;
        }

        //! 구역의 몬스터를 모두 잡고 캐릭터가 끝 게이트에 도착하면
        if (m_createMonster || !az.IsClear() || !KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy())
            return;
        // Four things must all hold: no spawn is running, the zone reports clear, every enemy is
        // dead, and the champion is in SUCCESS. If any one fails, the floor keeps playing.
        if (champ.CurrentState != eUNIT_STATE.SUCCESS)
            return;

        // Only a GOAL end spot finishes the floor. Any other end spot sends the champion on to the
        // next zone with PARKOUR, and the zone check above then picks that zone up.
        if (az.GetEndSpot().m_type == eSPOT_TYPE.GOAL)
            SetNextState(eGAME_STATE.FLOOR_CLEAR);  //! 층의 끝
        else
            champ.SetNextState(eUNIT_STATE.PARKOUR);  //! 다음 구역으로 (KMapManager.Next)
    }

    protected virtual void FLOOR_PLAY_EXIT()
    {
        // Input is turned off when leaving play, so it stays off through FLOOR_CLEAR, FLOOR_DIE
        // and the next floor's READY.
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
    }

    //! 층 클리어: 서버에 보고하고 응답(END_FLOOR -> FLOOR_NEXT)을 기다린다
    protected virtual void FLOOR_CLEAR_ENTER()
    {
        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage("CONGRATULATION!!", "FLOOR CLEAR");
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_END_FLOOR();
    }

    protected virtual void FLOOR_NEXT_ENTER()
    {
        StartCoroutine("CoNextFloor");
    }

    IEnumerator CoNextFloor()
    {
        // The screen is covered before the floor number changes and the old floor is torn down. It
        // is uncovered only after the new floor is built, so neither floor is seen half-made.
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
        // This path does not call InitAbility the way CoCreateEverything does.
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber++;
        KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
        yield return StartCoroutine(CoCreateFloor());
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(true);
        yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
        // READY is set only after the curtain lifts, so the champion's entrance and the monster
        // spawn start on a visible floor.
        SetNextState(eGAME_STATE.READY);
    }

    //! 캐릭터 사망: 부활 또는 마을 귀환을 묻는다.
    //! 부활하면 KChampion.RESURRECTION_EXIT 가 FLOOR_PLAY 로 돌려 놓는다.
    protected virtual void FLOOR_DIE_ENTER()
    {
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.ShowResurrection();
    }

    #endregion
    #endregion
}
