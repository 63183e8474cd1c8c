/*
 * Singleton guide system built on a delegate state machine. SetGuideState stores the new state,
 * runs the old exit handler, rebinds the enter, update and exit handlers for the state through
 * Ktl.ConfigureDelegate, and then runs the new enter handler. Tick runs the current update
 * handler. The portal guide is tracked by a PlayerPrefs value; on floor 4, while that value is
 * unset, the app is paused and a finger prefab is attached to the portal button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KGuideSystem : KMonoSingletonGeneratable<KGuideSystem>
{
    eGUIDE_STATE m_currentState;

    /// <summary>
    /// -1, the default for a missing key, means no portal-guide value has been stored yet.
    /// </summary>
    public int GuideUserPortal
    {
        get { return PlayerPrefs.GetInt("KEY_GUIDE_USE_PORTAL", -1); }
        set { PlayerPrefs.SetInt("KEY_GUIDE_USE_PORTAL", value); }
    }

    /// <summary>
    /// Starting from empty delegates lets Tick and SetGuideState call them before any state has
    /// been set.
    /// </summary>
    public System.Action DoFsmEnter = delegate { };
    public System.Action DoFsmUpdate = delegate { };
    public System.Action DoFsmExit = delegate { };

    public bool Init()
    {
        return true;
    }

    public void Tick()
    {
        DoFsmUpdate();
    }

    public void SetGuideState(eGUIDE_STATE state)
    {
        m_currentState = state;

        // Exit runs on the handlers still bound to the previous state, before they are replaced
        // below.
        DoFsmExit();

        DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KGuideSystem, eGUIDE_STATE>("ENTER", this, () => { }, m_currentState);
        DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KGuideSystem, eGUIDE_STATE>("UPDATE", this, () => { }, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<System.Action, KGuideSystem, eGUIDE_STATE>("EXIT", this, () => { }, m_currentState);

        DoFsmEnter();
    }

    public void Check(eGUIDE_STATE state)
    {
    }

    public bool CheckFirstUsePortal()
    {
        if ( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber == 4 && GuideUserPortal == -1)
        {
            KMonoSingleton<KApp>.Instance.Pause();
            GameObject window = KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.gameObject;
            GameObject go = KUtil.FindGameObjectByName(window, "btn_portal");
            GameObject prefab = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/ui_finger");
            KUtil.AttachNodeIdentity(go, prefab);

            return false;
        }
        return false;
    }

    public void ActionUsePortal()
    {
       
    }

    IEnumerator CoWaitUsePortal()
    {
        yield return null;
    }
}
