/*
 * Drives a loading bar that moves toward a target percent set by SetLoadingPercent, at 100 percent
 * per second of KTime.deltaTime. When the displayed value reaches 100 the state becomes COMPLETE,
 * which callers poll through IsComplete. Init resets the bar to zero and shows a tip from
 * KDataManager.
 */
using UnityEngine;

public enum eLOADING_STATE
{
	LOADING,
	WAIT_FOR_CLICK,
    COMPLETE,
}

public class KLoadingWindow : KWindow 
{
	/// <summary>
	/// Not set in Init. As a field it starts at LOADING, the enum's first value.
	/// </summary>
	private eLOADING_STATE  m_state;

    private UISlider		m_loadingBar;
    private UILabel			m_tip;

    private float			m_currentPer;
    /// <summary>
    /// Starts at 0, so the bar stays still until SetLoadingPercent is called.
    /// </summary>
    private float			m_targetPer;

    public override bool Init()
    {
		base.Init();

        m_loadingBar	= KUtil.FindComponentByName<UISlider>(gameObject, "loading_bar");
        m_tip           = KUtil.FindComponentByName<UILabel>(gameObject, "tip");

        m_loadingBar.value = 0.0f;
        m_currentPer = 0.0f;

        m_tip.text = KString.Format("Tip. {0}", KMonoSingletonGeneratable<KDataManager>.Instance.GetTip());

		return true;
	}

    public bool IsComplete()
    {
        if (m_state == eLOADING_STATE.COMPLETE)
            return true;
        else
            return false;
    }

    void Update()
    {
        if( m_state == eLOADING_STATE.LOADING )
        {
            if( m_currentPer < m_targetPer )
            {
                // With a deltaTime of 0.02, each frame adds 2, so going from 0 to a target of 50
                // takes about 25 frames.
                m_currentPer += (KTime.deltaTime * 100 );

                // Completion happens only when the target reaches 100. For example, 99 plus 2 is
                // clamped to 100 and the state switches. A lower target just clamps the value at
                // the target.
                if( m_currentPer >= 100.0f )
                {
					m_currentPer = 100.0f;
					m_state = eLOADING_STATE.COMPLETE;
				}
                else if( m_currentPer >= m_targetPer )
                {
                    m_currentPer = m_targetPer;
				}
            }

            // Still runs in the frame the state becomes COMPLETE, so the bar shows full before
            // Update stops driving it.
            m_loadingBar.value = m_currentPer / 100.0f;
        }
    }

    /// <summary>
    /// Expects a value from 0 to 100. Lowering it does not move the bar back, because Update only
    /// increases the value.
    /// </summary>
    public void SetLoadingPercent( float percent )
    {
        m_targetPer = percent;
    }
}
