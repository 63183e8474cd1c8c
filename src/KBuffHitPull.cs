/*
 * On hit, may pull the farthest hittable enemy outside the owner's attack range to the owner's
 * position, then waits 5 seconds before it can pull again. Tick only counts the cooldown down, so
 * the cooldown runs only while the owning agent is ticking.
 */
using System.Collections.Generic;
using UnityEngine;

public class KBuffHitPull : KBuff
{
    int m_hitTick;
    /// <summary>
    /// Starts at 0, so the first eligible hit can pull; only a successful pull sets it.
    /// </summary>
    float m_coolTime;

    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.HitPull;

        base.Init( unit, durationTime, value );
    }

    public override void OnActive()
    {

    }

    public override void Tick()
    {
        m_coolTime -= KTime.deltaTime;
    }

    public override void OnDeative()
    {

    }

    public override void OnHit( KUnit unit )
    {
        if( 0 < m_coolTime )
        {
            return;
        }
        if( m_hitTick == KMonoSingleton<KApp>.Instance.m_tick )
        {
            return;
        }
        m_hitTick = KMonoSingleton<KApp>.Instance.m_tick;

        int percent = Random.Range( 0, 100 );
        // Chance is (int)m_values[0] percent, e.g. 20 triggers on 0 to 19.
        if( (int)m_values[0] > percent )
        {
            float farUnitDist = 0;
            KUnit farUnit = null;
            for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i)
            {
                KUnit targetUnit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

                // Immune units show an IMMUNE font before the hit and team checks, so allies and
                // unhittable units can show it too.
                if (true == targetUnit.Ablility.m_immunePull)
                {
                    KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(targetUnit.TM.position, eBUFF_FONT.IMMUNE);
                    continue;
                }
                if (false == targetUnit.IsPossibleHit())
                {
                    continue;
                }
                if (targetUnit.Team == m_unit.Team)
                {
                    continue;
                }

                float dist = Vector3.Distance(m_unit.TM.position, targetUnit.TM.position);
                // farUnitDist starts at 0, so any enemy beyond attack range qualifies and the
                // farthest one wins.
                if ( m_unit.Ablility.AttackRange < dist && farUnitDist < dist)
                {
                    farUnitDist = dist;
                    farUnit = targetUnit;
                }
            }
            if (null != farUnit)
            {
                farUnit.m_pullPosition = m_unit.TM.position;
                farUnit.SetNextState( eUNIT_STATE.PULL );
                m_coolTime = 5f;
            }
        }
    }
}
