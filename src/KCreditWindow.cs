using UnityEngine;
using System.Collections;

// 제작진 창 (설정 창의 dev 버튼): 제작진 글을 아래에서 위로 올린다. 닫기는 KSettingWindow가 한다.
public class KCreditWindow : KWindow
{
    const float SCROLL_SPEED = 60.0f;

    UILabel m_labCredit;

    public override bool Init()
    {
        base.Init();

        m_labCredit = KUtil.FindComponentByName<UILabel>(gameObject, "credit");
        StartCoroutine("CoScroll");

        return true;
    }

    IEnumerator CoScroll()
    {
        Transform tm = m_labCredit.transform;
        while (true)
        {
            Vector3 pos = tm.localPosition;
            // The text moves up SCROLL_SPEED units per second. At a 0.05 s frame that is 3 units.
            // The loop never ends on its own and runs until the coroutine or object stops.
            pos.y += SCROLL_SPEED * KTime.deltaTime;
            tm.localPosition = pos;
            yield return null;
        }
    }
}
