/*
 * On activation, sets HP to m_maxHP plus KUtil.GetPercentValue of m_maxHP and m_values[0]. This
 * replaces current HP rather than adding to it, and OnDeative restores nothing.
 */
using System.Collections.Generic;

public class KBuffHpIncrease : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HpIncrease;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        float value = m_unit.Ablility.m_maxHP + KUtil.GetPercentValue(m_unit.Ablility.m_maxHP, m_values[0]);
        // This can push HP past m_maxHP, since m_maxHP itself is not changed.
        m_unit.Ablility.HP = value;
    }

    public override void Tick()
    {
        if (!m_active)
            return;

        m_durationTime -= KTime.deltaTime;
        if (0.0f >= m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
    }
}
