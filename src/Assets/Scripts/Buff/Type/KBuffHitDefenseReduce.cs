/*
 * Each OnHit call puts a DefReduce debuff on the struck unit passed in, not on the holder. The
 * debuff lasts DEFINE.BUFF_FIXED_TIME_1 and carries copies of this buff's two values.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitDefenseReduce : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HitDefenseReduce;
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

    public override void OnHit(KUnit unit)
    {
        // There is no same-tick guard, so every call adds a debuff.
        List<float> value = new List<float>();
        value.Add(m_values[0]);
        value.Add(m_values[1]);

        float fixedTime = DEFINE.BUFF_FIXED_TIME_1; //상수화
        // 히트나 마다 방어력이 감소한다.
        unit.AgentBuff.AddDebuff(eBUFF_TYPE.DefReduce, unit, fixedTime, value);
    }
}
