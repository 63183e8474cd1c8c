/*
 * Base class for every scene component, plus a scene that does nothing. KSceneManager sets each
 * scene's type once and calls OnEnter, Tick and OnExit; m_active is available to subclasses as a
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameDefine;

public abstract class KScene : MonoBehaviour
{
    protected eSCENE_TYPE m_type;
    protected bool m_active = false;

    public abstract IEnumerator OnEnter();
    public abstract void Tick();
    public abstract IEnumerator OnExit();
    /// <summary>
    /// Yields one frame per count. A count of 0 or less ends at once.
    /// </summary>
    public IEnumerator CoFrameSkip(int frameCount)
    {
        for (int i = 0; i < frameCount; ++i)
        {
            yield return null;
        }
    }

    public eSCENE_TYPE GetSceneType()
    {
        return m_type;
    }

    /// <summary>
    /// Write-only; the type is read back through GetSceneType.
    /// </summary>
    public eSCENE_TYPE SceneType
    {
        set { m_type = value; }
    }
}

/// <summary>
/// Used as the starting scene, so the first transition has an exit step that finishes in one frame.
/// </summary>
public class KNoneScene : KScene
{
    public override IEnumerator OnEnter()
    {
        yield return null;
    }

    public override void Tick()
    {

    }

    public override IEnumerator OnExit()
    {
        yield return null;
    }
}
