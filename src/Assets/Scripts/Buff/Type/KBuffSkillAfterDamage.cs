/*
 * While the holder is in SKILL, sets m_onceIncreaseDamage to m_values[0] and shows ATK_UP.
 */
using System.Collections.Generic;

// 스킬사용 후 공격력 증가
public class KBuffSkillAfterDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.SkillAfterDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // The zero check keeps this from reapplying every tick until the field is back at zero.
        if (m_unit.CurrentState == eUNIT_STATE.SKILL && m_unit.Ablility.m_onceIncreaseDamage == 0.0f)
        {
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_UP);
            m_unit.Ablility.m_onceIncreaseDamage = m_values[0];
        }
    }

    public override void OnDeative()
    {
    }
}
