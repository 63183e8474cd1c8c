/*
 * Owns one instance of each scene component and switches between them. Init adds all the scene
 * components to this object, tags each with its enum value, and starts in NONE before moving to
 * TITLE. Tick forwards to the current scene. ChangeScene runs the old scene's OnExit to the end
 * before replacing m_currentScene and running the new scene's OnEnter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameDefine;

public class KSceneManager : KMonoSingletonGeneratable<KSceneManager>
{
    KScene m_currentScene;

    /// <summary>
    /// Indexed by eSCENE_TYPE, with one slot for each value below MAX.
    /// </summary>
    KScene[] m_scenes = new KScene[(int)eSCENE_TYPE.MAX];

    public bool Init()
    {
        m_scenes[(int)eSCENE_TYPE.NONE] = gameObject.AddComponent<KNoneScene>();
        m_scenes[(int)eSCENE_TYPE.TITLE] = gameObject.AddComponent<KTitleScene>();
        m_scenes[(int)eSCENE_TYPE.CREDIT] = gameObject.AddComponent<KCreditScene>();
        m_scenes[(int)eSCENE_TYPE.PROLOGUE] = gameObject.AddComponent<KPrologueScene>();
        m_scenes[(int)eSCENE_TYPE.LOBBY] = gameObject.AddComponent<KLobbyScene>();
        m_scenes[(int)eSCENE_TYPE.GAME] = gameObject.AddComponent<KGameScene>();
        m_scenes[(int)eSCENE_TYPE.TOWER] = gameObject.AddComponent<KTowerScene>();
        m_scenes[(int)eSCENE_TYPE.TEST] = gameObject.AddComponent<KTestScene>();

        // Every index from 0 to MAX - 1 must have been filled above, or SceneType is set on a null
        // slot.
        for (int i = 0; i < (int)eSCENE_TYPE.MAX; ++i)
        {
            m_scenes[i].SceneType = (eSCENE_TYPE)i;
        }
        // The current scene starts at NONE, so the first ChangeScene runs KNoneScene's empty
        // OnExit.
        m_currentScene = m_scenes[(int)eSCENE_TYPE.NONE];
        ChangeScene(eSCENE_TYPE.TITLE);

        return true;
    }

    public void Tick()
    {
        m_currentScene.Tick();
    }

    public void ChangeScene(eSCENE_TYPE scene)
    {
        StartCoroutine(CoChangeScene(scene));
    }

    /// <summary>
    /// m_currentScene is swapped only after OnExit finishes. Tick therefore drives the old scene
    /// while it exits, then drives the new scene while its OnEnter is still running.
    /// </summary>
    IEnumerator CoChangeScene(eSCENE_TYPE scene)
    {
        yield return m_currentScene.OnExit();
        m_currentScene = m_scenes[(int)scene];
        yield return m_currentScene.OnEnter();
    }

    public KScene GetCurrentScene()
    {
        return m_currentScene;
    }

    public eSCENE_TYPE GetCurrentSceneType()
    {
        return m_currentScene.GetSceneType();
    }
}
