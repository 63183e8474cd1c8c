/*
 * Each Tick counts the living enemy units outside the holder's AttackRange and sets
 * m_buffAddDamagePer2 to m_values[0] times that count. The count is redone from scratch every
 * tick.
 */
using System.Collections.Generic;

// 범위 밖의 적 1마리당 자신에게 적용되는 버프의 수치를 증가시킴
public class KBuffOutRangeAddDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.OutRangeAddDamage;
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
            if (unit.IsDie())
                continue;

            if (unit.Team == m_unit.Team)
                continue;

            // The test is negated, so only enemies not inside range count. For example, 4 enemies
            // with 1 in range at 5 gives 15.
            if (!KUtil.IsInsideDistance(m_unit.TM.position, unit.TM.position, m_unit.Ablility.AttackRange))//밖이면
            {
                count++;
            }
        }

        // This writes to a separate field from the in-range bonus, so the two results do not
        // overwrite each other.
        m_unit.Ablility.m_buffAddDamagePer2 = m_values[0] * count;
    }

    public override void OnDeative()
    {
    }
}
