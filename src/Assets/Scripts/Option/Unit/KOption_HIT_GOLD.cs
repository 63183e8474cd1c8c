/// <summary>
/// Gives the unit a HitGold buff built from this option's m_values.
/// </summary>
public class KOption_HIT_GOLD : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitGold, unit, -1f, m_values, false);
	}
}
