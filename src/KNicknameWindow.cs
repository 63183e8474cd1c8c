/*
 * Nickname entry screen. The input's submit event filters the typed text down to allowed
 * characters. After a one-second delay, the OK button is wired to check the name against the
 * forbidden-word list and start the task that uses it.
 */
using UnityEngine;
using System.Collections;

public class KNicknameWindow : KWindow
{
    UIInput m_input;

    public KNicknameWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
        EventDelegate.Add(m_input.onSubmit, OnInputSubmit);

        // OK is only bound when CoWaiting finishes, so clicks during the first second do nothing.
        StartCoroutine(CoWaiting());
        return true;
    }

    public void OnClickOK(GameObject go)
    {
        // Reads the label rather than the value. An empty field shows the placeholder text there,
        // and that text is rejected below.
        string input = m_input.label.text;
        if (input.Equals("터치하세요."))
            return;

        if (KDataManager.Instance.IsSlangID(input) == true)
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "닉네임에 금지어가 포함되어 있습니다");
            return;
        }

        PelveVio.InitNewViTask task = new PelveVio.InitNewViTask(1, input);
        task.Start();
    }

    private void OnInputSubmit()
    {
        string de = m_input.value;
        if (string.IsNullOrEmpty(de))
            return;

        string parsedEngStr = string.Empty;
        char c;

        // Keeps lowercase ASCII letters (97–122), precomposed Hangul syllables (44032–55215) and
        // digits (48–57), and drops everything else, including uppercase and spaces. For example,
        // "Ab 1가!" becomes "b1가".
        for (int i = 0; i < m_input.value.Length; ++i)
        {
            c = de[i];

            if (c >= 97 && c <= 122)
                parsedEngStr += c;
            else if (c >= 44032 && c <= 55215)
                parsedEngStr += c;
            else if (c >= 48 && c <= 57)
                parsedEngStr += c;
        }
        m_input.value = parsedEngStr;
    }

    private void OnInputChange()
    {
        string de = m_input.value;
        if (string.IsNullOrEmpty(de))
            return;

        string parsedEngStr = string.Empty;
        char c;

        for (int i = 0; i < m_input.value.Length; ++i)
        {
            c = de[i];

            // Same filter as OnInputSubmit, except that it also keeps Hangul Jamo codes 4352–4601,
            // which the submit filter drops.
            if (c >= 97 && c <= 122)
                parsedEngStr += c;
            else if (c >= 4352 && c <= 4601)    //  한글 키보드 체크
                parsedEngStr += c;
            else if (c >= 44032 && c <= 55215)  //  한글체크
                parsedEngStr += c;
            else if (c >= 48 && c <= 57)        //  숫자체크
                parsedEngStr += c;
        }
        m_input.value = parsedEngStr;
    }

    private IEnumerator CoWaiting()
    {
        yield return new WaitForSeconds(1.0f);

        GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_0");
        UIEventListener.Get(go).onClick = OnClickOK;
    }
}
