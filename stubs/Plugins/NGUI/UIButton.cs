// Stand-in for NGUI's UIButtonColor/UIButton/UIButtonScale (NGUI plug-in): button state, colours and onClick list; isEnabled switches the collider.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;
    public float duration = 0.2f;

    public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider c = GetComponent<Collider>();
            return c != null && c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null)
                c.enabled = value;
            else
                enabled = value;
            state = value ? State.Normal : State.Disabled;
        }
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}

public class UIButtonScale : MonoBehaviour
{
    public float duration = 0.2f;
}
