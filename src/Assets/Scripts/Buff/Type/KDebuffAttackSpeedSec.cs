/*
 * On activation, overwrites m_debuffAttackSpeed1 with m_values[0] and shows ATK_SPEED_DOWN. Tick
 * counts the duration down, and OnDeative zeroes the field.
 */
using System.Collections.Generic;

// 공격 속도 Second
public class KDebuffAttackSpeedSec : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.AttackSpeedSec;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // Assignment, not addition, so a second instance replaces the first's value instead of
        // stacking.
        m_unit.Ablility.m_debuffAttackSpeed1 = m_values[0];
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_SPEED_DOWN);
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
        m_unit.Ablility.m_debuffAttackSpeed1 = 0.0f;
    }
};
