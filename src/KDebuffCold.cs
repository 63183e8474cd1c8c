/*
 * Deals cold damage over time. OnActive tints the unit blue for the duration. Tick deals
 * m_values[0] cold damage about once a second, crediting the attacker ID and level stored in the
 * last two values, until the duration runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffCold : KBuff
{
    public KDebuffCold()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Cold;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.Avatar.SHADER.AddMultiColor(new Color(0.0f, 0.5f, 1.0f), m_durationTime);
        m_accumTime = 1.0f;
        
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= 1.0f)
        {
            // Subtracting one second instead of zeroing keeps the overshoot. A total of 1.03
            // leaves 0.03, so later ticks stay on a one-second rhythm.
            --m_accumTime;
            float damage = m_values[0];
            int attacker = (int)m_values[m_values.Count - 2];
            int attackerLevel = (int)m_values[m_values.Count - 1];
            m_unit.SetDamage(eELEMENT.COLD, damage, attacker, attackerLevel, false);
        }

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
