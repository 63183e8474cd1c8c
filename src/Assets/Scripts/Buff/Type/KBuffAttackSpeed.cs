/*
 * Raises the unit's attack speed. OnActive adds m_values[0] to the shared m_buffAttackSpeed1 and
 * caps it at m_values[1]. Tick counts the duration down, and OnDeative zeroes the field.
 */
using System.Collections.Generic;

// 공격 증가속도
public class KBuffAttackSpeed : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.AttackSpeed;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.Ablility.m_buffAttackSpeed1 += m_values[0];
        // The floating text appears only when the sum stays under the cap. For example, 0.3 added
        // to 0.2 with cap 0.4 gives 0.5, which is clamped to 0.4 with no text.
        if(m_unit.Ablility.m_buffAttackSpeed1 > m_values[1])
        {
            m_unit.Ablility.m_buffAttackSpeed1 = m_values[1];
        }
        else
        {
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_SPEED_UP);
        }
    }

    public override void Tick()
    {
        if (!m_active)
            return;

        m_durationTime -= KTime.deltaTime;
        // Expiry only clears m_active; the speed change stays until OnDeative runs.
        if (0.0f >= m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
        // Sets the shared field to zero rather than subtracting only this buff's share.
        m_unit.Ablility.m_buffAttackSpeed1 = 0.0f;
    }
};
