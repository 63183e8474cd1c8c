/*
 * On every hit, applies a RangeReduce debuff to the owner, with no chance roll or per-frame guard.
 */
using System.Collections.Generic;

public class KBuffHitRangeReduce : KBuff
{
    public override void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_type = eBUFF_TYPE.HitRangeReduce;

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
        args.Add( m_values[1] );

        // Here m_values[0] is the duration and m_values[1] the debuff's only value.
        float durationTime = m_values[0];
        m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.RangeReduce, m_unit, durationTime, args );
    }
}
