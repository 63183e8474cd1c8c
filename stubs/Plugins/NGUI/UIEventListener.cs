// Stand-in for NGUI's UIEventListener (NGUI plug-in): per-object click/press delegates, fired only while the object's collider is enabled.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c != null && c.enabled;
        }
    }

    void OnClick()
    {
        if (isColliderEnabled && onClick != null)
            onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (isColliderEnabled && onPress != null)
            onPress(gameObject, isPressed);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
