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

    protected virtual void READY_ENTER()
    {
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.GEN);
        StartCoroutine("CoStart");
    }

    IEnumerator CoStart()
    {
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
        if (KMonoSingletonGeneratable<KActorManager>.Instance.IsAllDieEnemy()
            || KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie())
        {
            SetNextState(ePROLOGUE_STATE.END);
        }
    }

    protected virtual void PLAY_EXIT()
    {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
    }

    protected virtual void END_ENTER()
    {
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
