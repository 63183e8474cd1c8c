/*
 * Gives the owner's hits a chance to slow. OnHit rolls 0 to 99, and if the roll is below
 * (int)m_values[0], it adds a Slow debuff carrying m_values[1] for DEFINE.BUFF_FIXED_TIME_1
 * seconds. Tick counts the duration down unless m_infinity is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitSlow : KBuff
{
    public KBuffHitSlow()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.HitSlow;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        if (false == m_infinity)
        {
            m_durationTime -= KTime.deltaTime;
            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnHit(KUnit unit)
    {
        int rnd = Random.Range(0, 100);
        if (rnd < (int)m_values[0])
        {
            List<float> value = new List<float>();
            // KDebuffSlow reads this as its slow strength. A value of 30 sets the target's time
            // scale to 0.7.
            value.Add(m_values[1]);
            unit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, unit, DEFINE.BUFF_FIXED_TIME_1, value);
        }
    }
}
