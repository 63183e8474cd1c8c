/*
 * On each hit, with a chance set by m_values[0], this cuts the struck unit's healing. It sets
 * m_healReduce to m_values[1] and m_healReduceTime to DEFINE.BUFF_FIXED_TIME_1, overwriting
 * earlier values, and shows a HEAL_DOWN font.
 */
using UnityEngine;
using System.Collections.Generic;

// 치유 받을 때 회복량 감소
public class KBuffHitHealReduce : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.HitHealReduce;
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
        // With int arguments Random.Range returns 0 to 99, so an m_values[0] of 30 passes on 31 of
        // the 100 possible rolls.
        float value = Random.Range(0, 100);
        if (m_values[0] >= value)
        {
            unit.Ablility.m_healReduceTime = DEFINE.BUFF_FIXED_TIME_1;
            unit.Ablility.m_healReduce = m_values[1];
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.HEAL_DOWN);
        }
    }
}
