/*
 * Timed action that puts a debuff on a unit that can currently be hit, passing the configured
 * values plus the attacker's ID and level.
 */
using UnityEngine;
using System.Collections.Generic;

public class KActionDebuff : KActionData
{
    public float m_damage;    
    public int m_attackerID;
    public int m_attackerLevel;
    public eBUFF_TYPE m_debuffType;
    public float m_duration;
    public List<float> m_values = new List<float>();

    public override void OnStart( KActor actor )
    {
        KUnit unit = (KUnit)actor;
        if ( false == unit.IsPossibleHit() )
        {
            return;
        }

        // m_values is changed in place, so the list handed on holds the derived first value, the
        // second value, the attacker ID and the attacker level.
        m_values[0] = KUtil.GetPercentValue( m_damage, m_values[0] );

        m_values.Add( m_attackerID );
        m_values.Add( m_attackerLevel );

        unit.AgentBuff.AddDebuff( m_debuffType, unit, m_duration, m_values );
    }
}
