/*
 * Asks for a player ID of up to 12 characters. On OK it stores the ID in PlayerPrefs, the user
 * data and the config, then closes itself.
 */
using UnityEngine;

public class KPidWindow : KWindow
{
    UILabel m_labCaption;
    UIInput m_input;

    public KPidWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_labCaption = KUtil.FindComponentByName<UILabel>(gameObject, "caption");
        m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
        m_input.characterLimit = 12;

        m_labCaption.text = "아이디 입력";
  
        GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0");
        UIEventListener.Get(go).onClick = OnClickOK;

        return true;
    }

    public void OnClickOK(GameObject go)
    {
        // An empty field shows the placeholder in the label, so OK does nothing until something is
        // typed.
        string input = m_input.label.text;
        if (input.Equals("터치하세요."))
            return;

        PlayerPrefs.SetString("TEMP_PID_KEY", input);
        KMy.Instance.User.m_PID = input;
        KConfig.Instance.m_PID = input;

        KGUI.Instance.PopWindow(typeof(KPidWindow));
    }
}
