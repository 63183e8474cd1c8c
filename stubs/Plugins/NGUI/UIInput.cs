// Stand-in for NGUI's UIInput (NGUI plug-in): a text field that shows its value on its label and runs onChange/onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    string mDefaultText;
    bool mDefaultSaved;
    bool mSelected;

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
                v = v.Substring(0, characterLimit);
            bool changed = v != mValue;
            mValue = v;
            UpdateLabel();
            if (changed)
            {
                UIInput prev = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = prev;
            }
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    public bool selected
    {
        get { return mSelected; }
        set { mSelected = value; }
    }

    protected virtual void Awake()
    {
        if (label == null)
            label = GetComponentInChildren<UILabel>();
        UpdateLabel();
    }

    // The label's first text is the hint shown while the field is empty.
    void UpdateLabel()
    {
        if (label == null)
            return;
        if (!mDefaultSaved)
        {
            mDefaultText = label.text;
            mDefaultSaved = true;
        }
        label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }

    public void Submit()
    {
        UIInput prev = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = prev;
    }
}
