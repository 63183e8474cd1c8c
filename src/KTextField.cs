/*
 * UIInput subclass that adds a clear button with a visibility mode. LateUpdate polls each frame. A
 * press on the clear button empties the text and keeps focus, a text change reruns the visibility
 * check, and changes in selected drive the begin and end editing hooks. None of this runs when
 * clearButton is null, which also disables clearsOnBeginEditing.
 */
using UnityEngine.UI;
using UnityEngine;
using KEngine;

public class KTextField : UIInput
{
    public enum ViewMode
    {
        Never,
        WhileEditing,
        UnlessEditing,
        Always
    }

    public ViewMode clearButtonMode;

    public bool clearsOnBeginEditing;

    public GameObject clearButton;

    private bool mSelectedBak;

    private bool mIsFirstResponder;

    private string mTextBak;

    public void Start()
    {
        if (clearButton != null)
        {
            UIEventListener.Get(clearButton).onPress = ClearButtonPressed;
            NGUITools.SetActive(clearButton, false);
        }
    }

    public void VisibleOrGone(bool IsBegin)
    {
        bool io_visible = false;
        switch (clearButtonMode)
        {
            case ViewMode.Always:
                io_visible = true; break;
            case ViewMode.Never:
                io_visible = false; break;
            // WhileEditing shows the button only when IsBegin is true, and UnlessEditing only when
            // it is false.
            case ViewMode.WhileEditing:
                io_visible = IsBegin; break;
            case ViewMode.UnlessEditing:
                io_visible = !IsBegin; break;
        }

        // Uses the text last saved by LateUpdate, so an empty field hides the button in every
        // mode, Always included.
        if (string.IsNullOrEmpty(mTextBak))
        {
            io_visible = false;
        }

        NGUITools.SetActive(clearButton, io_visible);
    }

    public void ClearWithFocus()
    {
        text = string.Empty;
        selected = true;
        mIsFirstResponder = false;
    }

    public void ClearButtonPressed(GameObject go, bool isPressed)
    {
        mIsFirstResponder = isPressed;
    }

    public void TextFieldBeginEditing()
    {
        if (clearsOnBeginEditing)
        {
            text = string.Empty;
        }

        VisibleOrGone(true);
    }

    public void TextFieldEndEditing()
    {
        VisibleOrGone(false);
    }

    public void LateUpdate()
    {
        if (clearButton == null)
        {
            return;
        }

        // Set by a press on the clear button and reset by ClearWithFocus, so the text is cleared
        // once per press.
        if (mIsFirstResponder)
        {
            ClearWithFocus();
        }

        // Any text change is treated as editing, so in UnlessEditing mode the button is hidden
        // here.
        if (mTextBak != text)
        {
            mTextBak = text;
            VisibleOrGone(true);
        }

        if (mSelectedBak != selected)
        {
            if (!mSelectedBak && selected)
            {
                TextFieldBeginEditing();
            }
            else if (mSelectedBak && !selected)
            {
                TextFieldEndEditing();
            }

            mSelectedBak = selected;
        }
    }
}
