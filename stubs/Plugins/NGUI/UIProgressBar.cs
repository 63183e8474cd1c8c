// Stand-in for NGUI's UIProgressBar/UISlider/UITextList (NGUI plug-in): a 0..1 value, and a list of text lines.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        // Unlike NGUI, setting the value runs no onChange.
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

// Keeps the last 100 lines.
public class UITextList : MonoBehaviour
{
    List<string> mLines = new List<string>();

    public void Add(string text)
    {
        mLines.Add(text);
        if (mLines.Count > 100)
            mLines.RemoveAt(0);
    }
}
