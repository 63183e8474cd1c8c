/*
 * On hit, with a chance set by m_values[0], puts an AttackSpeedSec debuff on the owner carrying
 * m_values[1] for BUFF_FIXED_TIME_1.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitAttackSpeedSec : KBuff
{
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.HitAttackSpeedSec;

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

    public override void OnHit( KUnit unit  )
    {
        int percent = Random.Range( 0, 100 );
        // percent is 0 to 99 and the test is >=, so the chance is m_values[0]+1 percent; 0 still
        // triggers 1 time in 100.
        if ( m_values[0] >= percent )
        {
            float durationTime = DEFINE.BUFF_FIXED_TIME_1;
            List<float> args = new List<float>();
            args.Add( m_values[1] );
            m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.AttackSpeedSec, m_unit, durationTime, args );
        }
    }
}
