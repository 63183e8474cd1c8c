// Stand-in for NGUI's UIButtonColor/UIButton/UIButtonScale (NGUI plug-in): button state and colours; isEnabled switches the collider.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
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
    // Clicks reach only objects whose collider is enabled.
    public bool isEnabled
    {
        set
        {
            GetComponent<Collider>().enabled = value;
            state = value ? State.Normal : State.Disabled;
        }
    }
}

public class UIButtonScale : MonoBehaviour
{
    public float duration = 0.2f;
}
