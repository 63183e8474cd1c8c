/*
 * Adds m_values[0] to m_buffDefIncreasePer1 on activation, capped at m_values[1], and shows a
 * DEF_UP text at the unit. On deactivation the stat is zeroed and a DEF_DOWN text appears. Tick
 * counts the duration down, ignoring m_infinity.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffDefIncrease : KBuff
{
    public KBuffDefIncrease()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DefIncrease;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // When the stat is already at the cap, activation changes nothing and shows no text.
        if (m_unit.Ablility.m_buffDefIncreasePer1 == m_values[1])
            return;

        m_unit.Ablility.m_buffDefIncreasePer1 += m_values[0];
        if (m_unit.Ablility.m_buffDefIncreasePer1 >= m_values[1])
            m_unit.Ablility.m_buffDefIncreasePer1 = m_values[1];

        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.DEF_UP);
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        m_durationTime -= KTime.deltaTime;
        if (0.0f >= m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
        // Zeroing the stat, rather than subtracting, removes all stacked increase in one step.
        m_unit.Ablility.m_buffDefIncreasePer1 = 0.0f;
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.DEF_DOWN);
    }
}
