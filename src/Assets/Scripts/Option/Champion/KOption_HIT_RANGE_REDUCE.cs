/// <summary>
/// Gives the unit a HitRangeReduce buff built from this option's m_values.
/// </summary>
public class KOption_HIT_RANGE_REDUCE : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitRangeReduce, unit, -1f, m_values, false);
	}
}
