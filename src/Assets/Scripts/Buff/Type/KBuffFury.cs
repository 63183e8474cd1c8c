/*
 * A delayed damage boost. OnBattleStart arms a countdown of m_values[0] seconds in the inherited
 * m_accumTime. When Tick runs that countdown past zero, min and max attack damage each grow by
 * KUtil.GetPercentValue with m_values[1]. OnDeative leaves the raised damage in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffFury : KBuff
{
    public KBuffFury()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        // Zero keeps the boost from firing before OnBattleStart arms it.
        m_accumTime = 0.0f;
        m_type = eBUFF_TYPE.Fury;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // The countdown runs before the m_active check, so it continues after the duration has
        // expired.
        if (m_accumTime > 0.0f)
        {
            m_accumTime -= KTime.deltaTime;
            // Fires once per arming, because m_accumTime is no longer above zero afterward.
            if (m_accumTime <= 0.0f)
            {
                m_unit.Ablility.m_attackMinDamage += KUtil.GetPercentValue(m_unit.Ablility.m_attackMinDamage, m_values[1]);
                m_unit.Ablility.m_attackMaxDamage += KUtil.GetPercentValue(m_unit.Ablility.m_attackMaxDamage, m_values[1]);
            }
        }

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

    public override void OnBattleStart()
    {
        m_accumTime = m_values[0];
    }
}
