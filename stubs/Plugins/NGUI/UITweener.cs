// Stand-in for NGUI's UITweener/TweenScale (NGUI plug-in): runs from 0 to 1 over one second in Update while enabled, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    float mFactor;

    void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + Time.deltaTime);
        OnUpdate(mFactor);
        if (mFactor >= 1f)
            enabled = false;
    }

    public void ResetToBeginning()
    {
        mFactor = 0f;
        OnUpdate(0f);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        // Unlike NGUI's TweenScale, there is no from: the scale always starts at one.
        transform.localScale = Vector3.Lerp(Vector3.one, to, factor);
    }
}
