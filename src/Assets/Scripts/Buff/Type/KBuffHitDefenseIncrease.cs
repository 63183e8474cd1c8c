/*
 * Each OnHit call grants the holder a DefIncrease buff for DEFINE.BUFF_FIXED_TIME_1, built from
 * copies of m_values[0] and m_values[1]. It grants at most one per KApp tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitDefenseIncrease : KBuff 
{
    /// <summary>
    /// The KApp tick of the last grant; it starts at the int default of 0.
    /// </summary>
    private int m_hitTick;
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HitDefenseIncrease;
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
        // Several hits within one tick grant a single buff.
        if (m_hitTick == KMonoSingleton<KApp>.Instance.m_tick)
            return;

        m_hitTick = KMonoSingleton<KApp>.Instance.m_tick;

        List<float> value = new List<float>();
        value.Add(m_values[0]);
        value.Add(m_values[1]);

        float fixedTime = DEFINE.BUFF_FIXED_TIME_1; //상수화
        // 공격마다 방어력이 증가한다.
        m_unit.AgentBuff.AddBuff(eBUFF_TYPE.DefIncrease, m_unit, fixedTime, value);
    }
}
