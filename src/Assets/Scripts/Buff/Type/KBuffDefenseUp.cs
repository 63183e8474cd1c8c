/*
 * Raises m_defense by KUtil.GetPercentValue of m_defense and m_values[0]. The added amount is kept
 * in m_addValue so OnDeative takes back exactly that. Tick counts the duration down.
 */
using System.Collections.Generic;

public class KBuffDefenseUp : KBuff 
{
    private float m_addValue = 0.0f;

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DefenseUp;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // Removing the previous addition first makes a repeated OnActive recompute from the
        // unboosted defense instead of stacking.
        m_unit.Ablility.m_defense -= m_addValue;
        m_addValue = KUtil.GetPercentValue(m_unit.Ablility.m_defense, m_values[0]);
        m_unit.Ablility.m_defense += m_addValue;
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
        m_unit.Ablility.m_defense -= m_addValue;
        m_addValue = 0.0f;
    }
}
