/*
 * Runs the prologue as a state machine on the same pattern as KGameManager. Tick applies a queued
 * state change, swapping in that state's ENTER, UPDATE and EXIT handlers, and then runs UPDATE.
 * READY brings in the champion and the first monsters, and CoStart moves to PLAY once the champion
 * leaves GEN and READY. PLAY reuses KGameManager's control and live-enemy check. END clears the
 * prologue flag and loads the lobby two seconds later.
 */
using UnityEngine;
using System;
using System.Collections;

//! KPrologueManager 프롤로그 진행: READY(등장) -> PLAY(자동 전투) -> END(로비로)
public class KPrologueManager : KMonoSingletonGeneratable<KPrologueManager>
{
    #region Members

    ePROLOGUE_STATE m_currentState;
    ePROLOGUE_STATE m_nextState;

    public Action DoFsmEnter = Ktl.DoNothing;
    public Action DoFsmUpdate = Ktl.DoNothing;
    public Action DoFsmExit = Ktl.DoNothing;

    #endregion

    #region Methods

    public void Tick()
    {
        // The transition runs first and then the update, so a state set during the last update has
        // its ENTER run before its own first UPDATE.
        ChangeUpdate();
        DoFsmUpdate();
    }

    #region State

    public void SetNextState(ePROLOGUE_STATE state)
    {
        m_nextState = state;
    }

    public void ChangeUpdate()
    {
        if (m_nextState == m_currentState)
            return;

        m_currentState = m_nextState;

        DoFsmExit();
        // DoFsmExit above still pointed at the previous state's EXIT handler, because it ran
        // before these reassignments.
        DoFsmEnter = Ktl.ConfigureDelegate<Action, KPrologueManager, ePROLOGUE_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
        DoFsmUpdate = Ktl.ConfigureDelegate<Action, KPrologueManager, ePROLOGUE_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<Action, KPrologueManager, ePROLOGUE_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);
        DoFsmEnter();
    }

    public void ChangeUpdateImmediate(ePROLOGUE_STATE state)
    {
        SetNextState(state);
        ChangeUpdate();
    }

    //! 캐릭터 등장, 프롤로그 구역의 첫 몬스터 생성 (다음 몬스터는 KGameManager.DestoryEnemy 가 만든다).
    //! 프롤로그에는 맞을 때 갱신할 게임 HUD 가 없어 (KChampion.SetDamage) 캐릭터는 모든 공격을 피한다.
    protected virtual void READY_ENTER()
    {
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_dodgeChance = 100f;
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
        StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone().CreateMonsters());
        StartCoroutine("CoStart");
    }

    IEnumerator CoStart()
    {
        // One second passes before the champion's state is polled, and after that it is checked
        // every frame.
        yield return new WaitForSeconds(1f);
        while (true)
        {
            eUNIT_STATE state = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.CurrentState;
            if (state != eUNIT_STATE.GEN && state != eUNIT_STATE.READY)
                break;
            yield return null;
        }
        SetNextState(ePROLOGUE_STATE.PLAY);
    }

    protected virtual void PLAY_ENTER()
    {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(true);
    }

    protected virtual void PLAY_UPDATE()
    {
        KMonoSingletonGeneratable<KGameManager>.Instance.UpdateControll();   //@ 조종 (던전과 같다)

        //! 구역의 몬스터를 다 만들었고 살아있는 적이 없으면 끝
        if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie()
            || (KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone().IsClear()
                && !KMonoSingletonGeneratable<KGameManager>.Instance.HasLiveEnemy()))
        {
            // Champion death ends the prologue the same way as clearing the zone, so both lead to
            // the lobby.
            SetNextState(ePROLOGUE_STATE.END);
        }
    }

    protected virtual void PLAY_EXIT()
    {
        // Input is disabled on leaving PLAY, so it stays off through END.
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
    }

    protected virtual void END_ENTER()
    {
        // Automatic action is turned off and the prologue flag is cleared before the two-second
        // wait, so the flag is already false when the lobby loads.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.AutoAction = false;
        KMonoSingletonGeneratable<KMy>.Instance.User.m_isPrologue = false;
        StartCoroutine("CoEnd");
    }

    IEnumerator CoEnd()
    {
        yield return new WaitForSeconds(2f);
        KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
    }

    #endregion
    #endregion
}
