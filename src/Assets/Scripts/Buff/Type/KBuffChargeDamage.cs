/*
 * Grows the holder's m_buffChargeDamagePer by m_values[0] for each full second spent outside the
 * SKILL state, up to m_values[1]. Entering SKILL restarts the one-second timer but keeps the bonus
 * already built up. Nothing here removes the bonus.
 */
using System.Collections.Generic;

// 충전 시 대미지 증가
public class KBuffChargeDamage : KBuff
{
    private float m_chargeTime;

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.ChargeDamage;
        base.Init(unit, durationTime, value);
        m_chargeTime = 0.0f;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (m_unit.CurrentState != eUNIT_STATE.SKILL)
        {
            m_chargeTime += KTime.deltaTime;
            if (m_chargeTime >= 1.0f) // 1초에 한번씩 추가가 된다
            {
                // Subtracting one second rather than zeroing carries leftover time into the next
                // step.
                m_chargeTime--;

                // Already at the cap: return early so no further floating text is shown.
                if (m_unit.Ablility.m_buffChargeDamagePer == m_values[1])
                    return;

                m_unit.Ablility.m_buffChargeDamagePer += m_values[0];
                // Clamps overshoot. With 10 per step and a cap of 25, the bonus goes 10, 20, 25.
                if (m_unit.Ablility.m_buffChargeDamagePer >= m_values[1])
                    m_unit.Ablility.m_buffChargeDamagePer = m_values[1];

                KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_UP);
            }
        }
        else
        {
            m_chargeTime = 0.0f;
        }
    }

    public override void OnDeative()
    {
    }
}
