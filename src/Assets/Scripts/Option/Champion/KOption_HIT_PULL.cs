/// <summary>
/// Gives the unit a HitPull buff built from this option's m_values.
/// </summary>
public class KOption_HIT_PULL : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitPull, unit, -1f, m_values, false);
	}
}
