/*
 * Event hook, reached through KAgentBuff.OnEvent, that may stun every living enemy within 2 units
 * of the owner with Groggy; it mirrors the damage-triggered stun.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffPotionStun : KBuff
{
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.PotionStun;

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

    public override void OnEvent()
    {
        // %로 스턴 걸림
        int percent = Random.Range( 0 , 100 );
        // percent is 0 to 99 and the value is truncated, so 40 gives a 40 percent chance.
        if( percent < (int)m_values[0] )
        {
            for ( int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i )
            {
                KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

                if( unit.IsDie() )
                {
                    continue;
                }
                // Units on the owner's team are skipped.
                if( unit.Team == m_unit.Team )
                {
                    continue;
                }

                float radius = 2f;
                if ( true == KUtil.IsInsideDistance( m_unit.TM.position,  unit.TM.position, radius ) )
                {
                    // m_values[1] is the stun duration; Groggy immunity is checked inside
                    // AddDebuff.
                    unit.AgentBuff.AddDebuff( eBUFF_TYPE.Groggy, unit, m_values[1], null );
                }
            }
        }
    }
}
