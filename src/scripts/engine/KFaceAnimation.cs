/*
 * Animator state callback that adds frame time and calls Rebind once the interval passes, then
 * picks a new random 3–7 second interval; the first wait is 5 seconds.
 */
using UnityEngine;

public class KFaceAnimation : StateMachineBehaviour
{
    private float m_accumTime = 0f;
    private const float m_minTime = 3f;
    private const float m_maxTime = 7f;
    private float m_blinkTime = 5f;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.m_accumTime += Time.deltaTime;

        if (m_accumTime > m_blinkTime)
        {
            animator.Rebind();
            m_accumTime = 0.0f;
            m_blinkTime = Random.Range(m_minTime, m_maxTime);
        }
    }
}
