/*
 * Gives the owner's hits a chance to call lightning. When a float roll from 0 to 100 is at most
 * m_values[0], the struck unit takes lightning damage derived from the owner's Attack and
 * m_values[1], and a thunderbolt effect and a sound play at its position. Tick counts the duration
 * down unless m_infinity is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitThunder : KBuff
{
    public KBuffHitThunder()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.HitThunder;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        if (false == m_infinity)
        {
            m_durationTime -= KTime.deltaTime;
            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnHit(KUnit unit)
    {
        KUnit target = unit;
        // Both ends of the float roll are reachable, so a chance of 100 always fires.
        float rnd = Random.Range(0.0f, 100.0f);
        if (rnd <= m_values[0])
        {
            float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
            target.SetDamage(eELEMENT.LIGHTNING, damage, m_unit.ID, m_unit.Ablility.m_level, false);
            KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", "", target.TM.position, 1, 1, 0);
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
        }
    }
}
