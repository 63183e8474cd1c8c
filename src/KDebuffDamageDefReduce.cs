/*
 * Raises m_buffDefReducePer2 by m_values[0] on each activation, capped at m_values[1], and zeroes
 * it when deactivated. Tick counts the duration down regardless of m_infinity.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffDamageDefReduce : KBuff
{
    public KDebuffDamageDefReduce()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DamageDefenseReduce;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.Ablility.m_buffDefReducePer2 += m_values[0];
        // Activations stack to the cap. With values 15 and 40, the stat goes 15, 30, 40.
        if (m_unit.Ablility.m_buffDefReducePer2 > m_values[1])
        {
            m_unit.Ablility.m_buffDefReducePer2 = m_values[1];
        }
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
        // Zeroing rather than subtracting clears all stacked reduction at once.
        m_unit.Ablility.m_buffDefReducePer2 = 0.0f;
    }
}
