/*
 * Each Tick recounts the living enemy units within the holder's AttackRange and sets
 * m_buffAddDamagePer to m_values[0] times that count. The bonus therefore follows the current
 * number of nearby enemies, and no duration countdown runs here.
 */
using System.Collections.Generic;

// 범위 안의 적 1마리당 자신에게 적용되는 버프의 수치를 증가시킴
public class KBuffInRangeAddDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.InRangeAddDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        int count = 0;

        for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i)
        {
            KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
            // Dead units and teammates are skipped, so only living opponents count.
            if (unit.IsDie())
                continue;

            if (unit.Team == m_unit.Team)
                continue;

            if (KUtil.IsInsideDistance(m_unit.TM.position, unit.TM.position, m_unit.Ablility.AttackRange))
            {
                count++;
            }
        }
        // Assigned, not added: 3 enemies at 5 gives 15, and 0 enemies resets it to 0.
        m_unit.Ablility.m_buffAddDamagePer = m_values[0] * count;
    }

    public override void OnDeative()
    {
    }
}
