/*
 * Sends the typed coupon code. Init finds the input and the btn_0 button. OnClickOK trims the text
 * and ignores it if nothing remains; otherwise it plays the click sound, sends REQ_COUPON, and
 * closes the window.
 */
using UnityEngine;

// 쿠폰 입력 창 (설정 창의 coupon 버튼): 입력한 쿠폰 번호를 서버로 보낸다. 결과는 LowHostNet.RPC_HS2C_USE_CUPON이 알린다.
public class KCouponWindow : KWindow
{
    UIInput m_input;
    UIButton m_btnOK;

    public override bool Init()
    {
        base.Init();

        m_input = KUtil.FindComponentByName<UIInput>(gameObject, "input");
        m_btnOK = KUtil.FindComponentByName<UIButton>(gameObject, "btn_0");
        UIEventListener.Get(m_btnOK.gameObject).onClick = OnClickOK;

        return true;
    }

    void OnClickOK(GameObject go)
    {
        string coupon = m_input.value.Trim();
        if (string.IsNullOrEmpty(coupon))
            return;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_COUPON(coupon);
        Close();
    }
}
