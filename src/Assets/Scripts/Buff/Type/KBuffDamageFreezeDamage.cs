/*
 * Timed buff whose OnDamage returns extra damage while the holding unit is in the FREEZE state.
 * The extra is m_values[0] percent of the incoming damage, rounded up; any other state yields 0.
 */
using UnityEngine;
using System.Collections.Generic;

// 빙결상태의 적에게 추가 피해를 입힌다
public class KBuffDamageFreezeDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DamageFreezeDamage;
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

    public override float OnDamage(int ID, int level, float damage)
    {
        if (m_unit.CurrentState == eUNIT_STATE.FREEZE)
        {
            float value = 1f + m_values[0] * 0.01f;
            // For example, damage 33 with m_values[0] 30 gives 33 × 1.3 − 33 = 9.9, which rounds
            // up to 10.
            float result = Mathf.CeilToInt(damage * value - damage);
            return result;
        }
        return 0;
    }
}
