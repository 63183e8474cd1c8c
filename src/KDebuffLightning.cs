/*
 * Deals lightning damage over time. Each Tick adds up time, and about once a second it applies
 * m_values[0] lightning damage credited to the attacker ID and level in the last two values and
 * spawns an electric hit effect on the unit. This continues until the duration runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffLightning : KBuff
{
    public KDebuffLightning()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Lightning;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // Starting at one second makes the first Tick strike at once.
        m_accumTime = 1.0f;
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        m_accumTime += KTime.deltaTime;
        if(m_accumTime >= 1.0f)
        {
            // Subtracting one second keeps the overshoot, so the strikes stay close to one per
            // second.
            --m_accumTime;
            float damage = m_values[0];
            int attacker = (int)m_values[m_values.Count - 2];
            int attackerLevel = (int)m_values[m_values.Count - 1];
            m_unit.SetDamage(eELEMENT.LIGHTNING, damage, attacker, attackerLevel, false);
            KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(m_unit.gameObject, "vfx/kvfx_hit_electricity_0001", "root", new Vector3(0, 0.5f, 0), 1, 1, 0);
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
