/*
 * Strikes a random enemy with lightning on a timer. Every m_values[0] seconds, Tick asks
 * FindRandomEnemy for a target with 4.0 as its second argument, deals damage derived from the
 * owner's Attack and m_values[1], and plays a thunderbolt effect and a sound there.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffMissileThunder : KBuff
{
    public KBuffMissileThunder()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.MissileThunder;
        base.Init(unit, durationTime, value);
        // Starting at zero means the first strike waits one full interval.
        m_accumTime = 0.0f;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= m_values[0])
        {
            // The interval is used up even when no enemy is found, so the next attempt comes a
            // full interval later.
            m_accumTime -= m_values[0];
            KUnit target = KMonoSingletonGeneratable<KActorManager>.Instance.FindRandomEnemy(m_unit, 4.0f);
            if (null != target)
            {
                float damag = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
                target.SetDamage(eELEMENT.LIGHTNING, damag, m_unit.ID, m_unit.Ablility.m_level, false);
                KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", "", target.TM.position, 1, 1, 0);
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
    }
}
