/*
 * Stuns the unit. OnActive moves it to the GROGGY state and OnDeative returns it to STAND, with
 * Tick counting the duration down in between regardless of m_infinity.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffGroggy : KBuff
{
    public KDebuffGroggy()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Groggy;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.SetNextState(eUNIT_STATE.GROGGY);
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        m_durationTime -= KTime.deltaTime;
        if (0.0f >= m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
        // STAND is set outright, not the state the unit had before the stun.
        m_unit.SetNextState(eUNIT_STATE.STAND);
    }
}
