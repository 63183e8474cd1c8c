/// <summary>
/// Gives the unit a Freeze buff built from this option's m_values.
/// </summary>
public class KOption_LEGEND_FREEZ : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.Freeze, unit, -1f, m_values, false);
	}
}
