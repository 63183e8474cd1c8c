/*
 * Each OnDamage call finds the attacker by ID and strikes it back with LIGHTNING damage. The
 * amount is KUtil.GetPercentValue of the attacker's own Attack and m_values[0]; the incoming
 * damage plays no part.
 */
using UnityEngine;
using System.Collections.Generic;

// 반사 피해
public class KBuffReflectDamage : KBuff 
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.ReflectDamage;
        base.Init(unit, durationTime, value);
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

    public override float OnDamage(int ID, int level, float damage)
    {
        KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(ID);
        // An ID that resolves to null reflects nothing.
        if (attacker != null)
        {
            // The call passes −1 as the skill ID and forwards the level given to the hook.
            int skillID = -1;
            attacker.SetDamage(eELEMENT.LIGHTNING, KUtil.GetPercentValue(attacker.Ablility.Attack, m_values[0]), skillID, level);
        }
        return 0.0f;
    }
}
