/*
 * Gives the owner's hits a chance to stun the struck unit. On a successful roll, OnHit adds a
 * Groggy debuff lasting m_values[1] seconds. Tick counts the duration down unless m_infinity is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffGroggy : KBuff
{
    public KBuffGroggy()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.Groggy;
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
        // The integer roll runs from 0 to 99. An m_values[0] of 40 succeeds on 40 of 100 outcomes,
        // and 100 or more always succeeds.
        int rnd = Random.Range(0, 100);
        if (rnd < (int)m_values[0])
        {
            //상대를 스턴시킵니다.
            unit.AgentBuff.AddDebuff(eBUFF_TYPE.Groggy, unit, m_values[1]);
        }
    }
}
