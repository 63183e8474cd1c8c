// Stand-in for NGUI's UIToggle (NGUI plug-in): a checked state; a click flips it and a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value)
                return;
            mIsActive = value;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    public bool isChecked
    {
        get { return value; }
        set { this.value = value; }
    }

    void OnClick()
    {
        Collider c = GetComponent<Collider>();
        if (enabled && c != null && c.enabled)
            value = !value;
    }
}
