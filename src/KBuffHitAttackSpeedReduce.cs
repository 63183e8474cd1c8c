/*
 * On every hit, applies AttackSpeed as a debuff on the owner with both values for
 * BUFF_FIXED_TIME_1; there is no chance roll or per-frame guard.
 */
using System.Collections.Generic;

public class KBuffHitAttackSpeedReduce : KBuff
{
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.HitAttackSpeedReduce;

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

    public override void OnHit(KUnit unit )
    {
        List<float> args = new List<float>();
        args.Add( m_values[0] );
        args.Add( m_values[1] );

        float durationTime = DEFINE.BUFF_FIXED_TIME_1;
        // AddDebuff resolves this type to a class named KDebuffAttackSpeed.
        m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.AttackSpeed, m_unit, durationTime, args );
    }
}
