/*
 * Each time the OnDamage hook runs, this grants the same unit a DamageDefIncrease buff for
 * DEFINE.BUFF_FIXED_TIME_1. The granted buff gets the two values from m_values. This buff adds no
 * extra damage of its own.
 */
using UnityEngine;
using System.Collections.Generic;

// 적이 가하는 공격력의 %를 방어력으로 추가
public class KBuffDamageDefenseIncrease : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DamageDefenseIncrease;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
    }

    public override void OnDeative()
    {
    }

    public override float OnDamage(int ID, int level, float damage)
    {
        // A fresh list per call, so the granted buff is not handed this buff's own m_values list.
        List<float> value = new List<float>();
        value.Add(m_values[0]);
        value.Add(m_values[1]);

        float fixedTime = DEFINE.BUFF_FIXED_TIME_1; //상수화
        m_unit.AgentBuff.AddBuff(eBUFF_TYPE.DamageDefIncrease, m_unit, fixedTime, value);
        // Zero extra damage: this buff only reacts to the hit.
        return 0.0f;
    }
}
