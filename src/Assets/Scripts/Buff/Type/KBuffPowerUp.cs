/*
 * Raises min and max attack damage by KUtil.GetPercentValue with m_values[0]. Each added amount is
 * kept so that OnDeative subtracts exactly what was given. Tick counts the duration down.
 */
using System.Collections.Generic;

public class KBuffPowerUp : KBuff 
{
    private float m_addMinDamage = 0.0f;
    private float m_addMaxDamage = 0.0f;

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.PowerUp;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // Taking the previous additions back first makes a repeated OnActive recompute from the
        // unboosted damage instead of compounding.
        m_unit.Ablility.m_attackMinDamage -= m_addMinDamage;
        m_unit.Ablility.m_attackMaxDamage -= m_addMaxDamage;
        m_addMinDamage = KUtil.GetPercentValue(m_unit.Ablility.m_attackMinDamage, m_values[0]);
        m_addMaxDamage = KUtil.GetPercentValue(m_unit.Ablility.m_attackMaxDamage, m_values[0]);
        m_unit.Ablility.m_attackMinDamage += m_addMinDamage;
        m_unit.Ablility.m_attackMaxDamage += m_addMaxDamage;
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
        m_unit.Ablility.m_attackMinDamage -= m_addMinDamage;
        m_unit.Ablility.m_attackMaxDamage -= m_addMaxDamage;
        // Zeroing the stored amounts means a later OnDeative or OnActive subtracts nothing more.
        m_addMinDamage = 0.0f;
        m_addMaxDamage = 0.0f;
    }
}
