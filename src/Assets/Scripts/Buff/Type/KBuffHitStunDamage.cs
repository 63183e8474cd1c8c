/*
 * Timed buff whose OnHitDamage returns extra damage when the struck unit is in GROGGY. The extra
 * is m_values[0] percent of the damage, rounded up; otherwise it returns 0.
 */
using UnityEngine;
using System.Collections.Generic;

// 기절 상태의 적을 공격할 때 추가로 피해를 주는 버프
public class KBuffHitStunDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HitStunDamage;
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
        // The state tested belongs to the struck unit, not to the holder.
        if (unit.CurrentState == eUNIT_STATE.GROGGY)
        {
            float value = 1f + m_values[0] * 0.01f;
            // For example, damage 80 at 25 percent gives 100 − 80 = 20.
            float result = Mathf.CeilToInt(damage * value - damage);
            return result;
        }
        return 0;
    }
}
