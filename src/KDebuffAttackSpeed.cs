using System.Collections.Generic;

// 공격 속도 감소 (KBuffHitAttackSpeedReduce 가 건다): 걸릴 때마다 values[0]% 씩, values[1]% 까지.
// 지속 시간과 풀릴 때는 KDebuffAttackSpeedSec 과 같다.
public class KDebuffAttackSpeed : KDebuffAttackSpeedSec
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.AttackSpeed;
    }

    public override void OnActive()
    {
        // Each application adds to the stack, which is capped at values[1]. With values 10 and 30,
        // hits 1 to 3 reach 10, 20 and 30 and each shows the font. A fourth hit would reach 40, is
        // clamped to 30 and shows no font.
        m_unit.Ablility.m_debuffAttackSpeed1 += m_values[0];
        if (m_unit.Ablility.m_debuffAttackSpeed1 > m_values[1])
        {
            m_unit.Ablility.m_debuffAttackSpeed1 = m_values[1];
        }
        else
        {
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_SPEED_DOWN);
        }
    }
};
