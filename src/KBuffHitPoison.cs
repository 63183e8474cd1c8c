/*
 * Gives the owner's hits a chance to poison. When a float roll from 0 to 100 is at most
 * m_values[0], OnHit adds a five-second Poison debuff to the struck unit and plays a sound. Tick
 * counts the buff's duration down unless m_infinity is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitPoison : KBuff
{
    public KBuffHitPoison()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.HitPoison;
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
        float rnd = Random.Range(0.0f, 100.0f);
        if (rnd <= m_values[0])
        {
            // The order of this list matters. KDebuffPoison reads the damage from index 0 and the
            // attacker ID and level from the last two entries.
            List<float> values = new List<float>();
            float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
            values.Add(damage);
            values.Add(m_unit.ID);
            values.Add(m_unit.Ablility.m_level);
            float durationTime = 5;

            unit.AgentBuff.AddDebuff(eBUFF_TYPE.Poison, unit, durationTime, values);
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_hit_poison_0001");
        }
    }
}
