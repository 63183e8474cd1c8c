// Stand-in for NGUI's UITweener/TweenScale (NGUI plug-in): runs from 0 to 1 over `duration` in Update while enabled, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;

    float mFactor;
    float mDelayLeft = -1f;

    protected void Update()
    {
        if (mDelayLeft < 0f)
            mDelayLeft = delay;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= Time.deltaTime;
            return;
        }

        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
        OnUpdate(mFactor);
        if (mFactor >= 1f)
            enabled = false;
    }

    public void ResetToBeginning()
    {
        mFactor = 0f;
        mDelayLeft = -1f;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        if (mFactor >= 1f)
            ResetToBeginning();
        enabled = true;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
