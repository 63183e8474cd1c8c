/// <summary>
/// Gives the unit a HitHealReduce buff built from this option's m_values.
/// </summary>
public class KOption_HIT_HEAL_REDUCE : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitHealReduce, unit, -1f, m_values, false);
	}
}
