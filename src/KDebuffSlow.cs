/*
 * Slows the unit by lowering its m_timeScale, with a blue tint and a slow text, for a duration
 * shortened by the unit's tenacity. The time scale goes back to 1.0 when the debuff is
 * deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffSlow : KBuff
{
    public KDebuffSlow()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        // Tenacity is applied before base.Init, so the duration that gets stored is already the
        // shortened one.
        durationTime -= KUtil.GetPercentValue(durationTime, unit.Ablility.m_tenacity);
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.Slow;
    }

    public override void OnActive()
    {
        // m_values[0] is a percentage. A value of 30 gives a time scale of 0.7.
        m_unit.Ablility.m_timeScale = 1.0f - m_values[0] * 0.01f;
        m_unit.Avatar.SHADER.AddMultiColor(new Color(0.0f, 0.5f, 1.0f), m_durationTime);
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.SLOW);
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
        // The time scale is reset to 1.0 rather than to its earlier value.
        m_unit.Ablility.m_timeScale = 1.0f;
    }
}
