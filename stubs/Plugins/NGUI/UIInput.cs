// Stand-in for NGUI's UIInput (NGUI plug-in): a text field that shows its value on its label and runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText;
    bool mDefaultSaved;

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
                v = v.Substring(0, characterLimit);
            mValue = v;
            UpdateLabel();
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    public bool selected { get; set; }

    void Awake()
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
        EventDelegate.Execute(onSubmit);
    }
}
