/*
 * Timed buff that heals its holder on every OnHitDamage call and shows a SUCK font. The heal is
 * KUtil.GetPercentValue of the holder's m_maxHP and m_values[0].
 */
using System.Collections.Generic;

// 공격 시 체력 흡수
public class KBuffHitSuckHP : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HitSuckHP;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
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

    public override float OnHitDamage(KUnit unit, float damage)
    {
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.SUCK);
        // The heal depends only on the holder's max HP, not on the damage dealt. Returning 0
        // leaves the hit's damage unchanged.
        m_unit.SetRecoveryHP(KUtil.GetPercentValue(m_unit.Ablility.m_maxHP, m_values[0]), true);
        return 0.0f;
    }
}
