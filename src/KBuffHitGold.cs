/*
 * Gives the owner's hits a chance to drop money. OnHit rolls a float from 0 to 100, and if it is
 * at most m_values[0], it spawns (int)m_values[1] money at the struck unit's position and plays a
 * drop sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffHitGold : KBuff
{
    public KBuffHitGold()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        base.Init(unit, durationTime, value);
        m_type = eBUFF_TYPE.HitGold;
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
        // The float form of Random.Range can return both 0 and 100, so a chance of 100 always
        // succeeds.
        float rnd = Random.Range(0.0f, 100.0f);
        if (rnd <= m_values[0])
        {
            // The cast truncates, so a value of 12.9 drops 12.
            int money = (int)m_values[1];
            KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropMoney(target.TM.position, money);
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
        }
    }
}
