/*
 * On hit, grants the owner an AttackSpeed buff carrying both values for BUFF_FIXED_TIME_1; an
 * existing AttackSpeed buff is refreshed rather than stacked.
 */
using System.Collections.Generic;
using UnityEngine;

public class KBuffHitAttackSpeed : KBuff
{
    /// <summary>
    /// Frame of the last trigger, compared with KApp's m_tick so several hits in one frame trigger
    /// once.
    /// </summary>
    int m_hitTick;
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.HitAttackSpeed;

        base.Init( unit, durationTime, value );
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

    public override void OnHit( KUnit unit )
    {
        if( m_hitTick == KMonoSingleton<KApp>.Instance.m_tick )
        {
            return;
        }
        m_hitTick = KMonoSingleton<KApp>.Instance.m_tick;

        List<float> args = new List<float>();
        args.Add( m_values[0] );
        args.Add( m_values[1] );

        float durationTime = DEFINE.BUFF_FIXED_TIME_1;
        m_unit.AgentBuff.AddBuff( eBUFF_TYPE.AttackSpeed, m_unit, durationTime, args );
    }
}
