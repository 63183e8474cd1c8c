/*
 * Each time the OnDamage hook runs, this puts a DamageDefReduce debuff on the holding unit for
 * DEFINE.BUFF_FIXED_TIME_1. The debuff gets fresh copies of m_values[0] and m_values[1], and this
 * buff returns no extra damage.
 */
using System.Collections.Generic;

public class KBuffDamageDefenseReduce : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.DamageDefenseReduce;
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
        List<float> value = new List<float>();
        value.Add(m_values[0]);
        value.Add(m_values[1]);

        float fixedTime = DEFINE.BUFF_FIXED_TIME_1; //상수화
        // The target is m_unit, the unit holding this buff, not the unit identified by ID.
        m_unit.AgentBuff.AddDebuff(eBUFF_TYPE.DamageDefReduce, m_unit, fixedTime, value);
        return 0.0f;
    }
}
