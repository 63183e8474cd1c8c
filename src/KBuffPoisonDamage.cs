/*
 * Poisons the struck unit on each OnHit call, with no chance roll, for m_values[1] seconds. Tick
 * counts the buff's duration down unless m_infinity is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffPoisonDamage : KBuff
{
    public KBuffPoisonDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.PoisonDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        if (false == m_infinity)
        {
            m_durationTime -= KTime.deltaTime;
            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnHit(KUnit unit)
    {
        // The entries are per-tick damage, then the attacker ID, then the attacker level. This is
        // the layout that KDebuffPoison reads from index 0 and the last two slots.
        List<float> values = new List<float>();
        float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);
        values.Add(damage);
        values.Add(m_unit.ID);
        values.Add(m_unit.Ablility.m_level);

        float durationTime = m_values[1];

        unit.AgentBuff.AddDebuff(eBUFF_TYPE.Poison, unit, durationTime, values);
    }
}
