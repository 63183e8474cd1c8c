/// <summary>
/// Gives the unit an InRangeAddDamage buff built from this option's m_values.
/// </summary>
public class KOption_IN_RANGE_DMG : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.InRangeAddDamage, unit, -1f, m_values, false);
	}
}
