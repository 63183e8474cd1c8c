/// <summary>
/// Gives the unit a HitThunder buff built from this option's m_values.
/// </summary>
public class KOption_HIT_THUNDER : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitThunder, unit, -1f, m_values, false);
	}
}
