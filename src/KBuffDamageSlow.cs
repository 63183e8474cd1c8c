/*
 * Buff that, when damage is reported with a unit ID, may slow the unit with that ID; it adds no
 * damage itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class KBuffDamageSlow : KBuff
{
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.DamageSlow;

        base.Init( unit, durationTime, value );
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
        KUnit owner = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(ID);
        if (null != owner)
        {
            int percent = Random.Range(0, 100);
            // Random.Range with ints excludes 100, so percent is 0 to 99 and the chance is
            // m_values[0]+1 percent, e.g. 30 triggers on 0 to 30, 31 of 100.
            if (m_values[0] >= percent)
            {
                float durationTime = DEFINE.BUFF_FIXED_TIME_1;
                List<float> args = new List<float>();
                args.Add( m_values[1] );
                owner.AgentBuff.AddDebuff( eBUFF_TYPE.Slow, owner, durationTime, args );
            }
        }

        return 0f;
    }
}
