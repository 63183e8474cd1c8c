/// <summary>
/// Gives the unit a Groggy buff built from this option's m_values.
/// </summary>
public class KOption_LEGEND_STUN : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.Groggy, unit, -1f, m_values, false);
	}
}
