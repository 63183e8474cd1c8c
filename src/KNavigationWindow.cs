/*
 * Top navigation bar. Init caches an experience slider and the cash and gold labels, and other
 * code pushes values into them through SetExp, UpdateCash and UpdateGold.
 */
using UnityEngine;

public class KNavigationWindow : KWindow
{
    UISlider m_exp;
    UILabel m_labLevel;
    UILabel m_labCash;
    UILabel m_labGold;

    public KNavigationWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_exp = KUtil.FindComponentByName<UISlider>(gameObject, "my_exp");
        // The level label is looked up under the slider object, not under the window root.
        m_labLevel = KUtil.FindComponentByName<UILabel>(m_exp.gameObject, "my_level");
        m_labCash = KUtil.FindComponentByName<UILabel>(gameObject, "cash_count");
        m_labGold = KUtil.FindComponentByName<UILabel>(gameObject, "gold_count");
        
        return true;
    }

    public void SetExp(float value)
    {
        // NGUI slider values are a 0 to 1 fraction of the bar.
        m_exp.value = value;
    }

    public void UpdateCash()
    {
        // The cash label shows the user's diamond count.
        m_labCash.text = KMy.Instance.User.m_diamond.ToString();
    }

    public void UpdateGold()
    {
        m_labGold.text = KMy.Instance.User.m_gold.ToString();
    }
}
