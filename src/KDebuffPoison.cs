/*
 * Poisons the unit. OnActive tints it green for the duration. Tick deals m_values[0] poison damage
 * about once a second with a poison text, crediting the attacker ID and level from the last two
 * values, until the duration runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDebuffPoison : KBuff
{
    public KDebuffPoison()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Poison;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        m_unit.Avatar.SHADER.AddMultiColor(Color.green, m_durationTime);
        // Starting at one second makes the first Tick deal damage at once.
        m_accumTime = 1.0f;
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        m_accumTime += KTime.deltaTime;
        if(m_accumTime >= 1.0f)
        {
            --m_accumTime;
            float damage = m_values[0];
            // Reading from the end of the list matches how KBuffHitPoison and KBuffPoisonDamage
            // build it: damage first, then the attacker ID and level last.
            int attacker = (int)m_values[m_values.Count - 2];
            int attackerLevel = (int)m_values[m_values.Count - 1];
            m_unit.SetDamage(eELEMENT.POISON, damage, attacker, attackerLevel, false);
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.POISON);
        }

        m_durationTime -= KTime.deltaTime;
        if (0.0f >= m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
    }
}
