/*
 * Caches this object's UIButton and UIToggle on Awake; ToggleActive does nothing with them.
 */
using UnityEngine;

public class KButton : MonoBehaviour
{
    UIButton m_btn;
    UIToggle m_toggle;

    void Awake()
    {
        m_btn = gameObject.GetComponent<UIButton>();
        m_toggle = gameObject.GetComponent<UIToggle>();
    }

    public void ToggleActive()
    {
    }
}
