/*
 * Timed action that deals damage, derived from m_damage and m_percent via KUtil.GetPercentValue,
 * to a unit that can currently be hit.
 */
using UnityEngine;

public class KActionDamage : KActionData
{
    public bool m_critical;
    public float m_damage;      
    public int m_attackerID;
    public int m_attackerLevel;
    public float m_percent;
    public eELEMENT m_element;

    public override void OnStart( KActor actor )
    {
        float damage = KUtil.GetPercentValue( m_damage, m_percent );

        // Throws InvalidCastException if the actor is not a KUnit.
        KUnit unit = (KUnit)actor;
        if ( false == unit.IsPossibleHit() )
        {
            return;
        }
        actor.SetDamage( m_element, damage, m_attackerID, m_attackerLevel, m_critical );
    }
}
