using System.Collections.Generic;

public class KBuffPowerUp : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.PowerUp;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.Ablility.m_attackMinDamage += KUtil.GetPercentValue(m_unit.Ablility.m_attackMinDamage, m_values[0]);
        m_unit.Ablility.m_attackMaxDamage += KUtil.GetPercentValue(m_unit.Ablility.m_attackMaxDamage, m_values[0]);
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
    }
}
