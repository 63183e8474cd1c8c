// Stand-in for NGUI's UIToggle (NGUI plug-in): a checked state; a click flips it and a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;

    public bool isChecked
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value)
                return;
            mIsActive = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        Collider c = GetComponent<Collider>();
        if (enabled && c != null && c.enabled)
            isChecked = !isChecked;
    }
}
