/*
 * Shows a list of help pages one at a time, each with a title, text, image and page counter, and
 * moves through them with previous and next buttons. SetHelpData replaces the list and returns to
 * the first page. UpdateWindow draws the page at m_index and hides a button when the list ends on
 * that side.
 */
using UnityEngine;
using System.Collections.Generic;

// 도움말 창: HELP 테이블의 한 묶음(KHelpSystem.OpenHelp)을 한 장씩 넘겨 본다.
public class KHelpWindow : KWindow
{
    UILabel m_title;
    UITexture m_image;
    UILabel m_description;
    UILabel m_page;
    UIButton m_btnPrev;
    UIButton m_btnNext;

    List<KHelpData> m_datas = new List<KHelpData>();
    int m_index = 0;

    public override bool Init()
    {
        base.Init();

        m_title = KUtil.FindComponentByName<UILabel>(gameObject, "title");
        m_image = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_description = KUtil.FindComponentByName<UILabel>(gameObject, "desc");
        m_page = KUtil.FindComponentByName<UILabel>(gameObject, "page");
        m_btnPrev = KUtil.FindComponentByName<UIButton>(gameObject, "btn_prev");
        m_btnNext = KUtil.FindComponentByName<UIButton>(gameObject, "btn_next");

        UIEventListener.Get(m_btnPrev.gameObject).onClick = OnClickPrev;
        UIEventListener.Get(m_btnNext.gameObject).onClick = OnClickNext;

        return true;
    }

    public void SetHelpData(List<KHelpData> datas)
    {
        m_datas = datas;
        m_index = 0;
        UpdateWindow();
    }

    public override void UpdateWindow()
    {
        // With an empty list the window keeps whatever it showed before.
        if (m_datas.Count < 1)
            return;

        KHelpData data = m_datas[m_index];
        m_title.text = data.m_title;
        m_description.text = data.m_description;
        m_image.mainTexture = Resources.Load(KString.Format("texture/help/{0}", data.m_imageName)) as Texture;
        // Shown one-based, so the first of three pages reads 1 / 3.
        m_page.text = KString.Format("{0} / {1}", m_index + 1, m_datas.Count);

        // The previous button is hidden on the first page and the next button on the last. With
        // only one page, both are hidden.
        m_btnPrev.gameObject.SetActive(m_index > 0);
        m_btnNext.gameObject.SetActive(m_index < m_datas.Count - 1);
    }

    // 게임 중에 열면 KHelpSystem이 멈춰 두므로 닫을 때 다시 진행한다.
    public override void Release()
    {
        KMonoSingleton<KApp>.Instance.Execute();
    }

    void OnClickPrev(GameObject go)
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        // Clamped so the index stays in range even if a click arrives at an end. At the last of
        // three pages, Next keeps index 2.
        m_index = System.Math.Max(0, m_index - 1);
        UpdateWindow();
    }

    void OnClickNext(GameObject go)
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        m_index = System.Math.Min(m_datas.Count - 1, m_index + 1);
        UpdateWindow();
    }
}
