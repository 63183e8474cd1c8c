/// <summary>
/// Gives the unit a HitPoison buff built from this option's m_values.
/// </summary>
public class KOption_HIT_POISON : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitPoison, unit, -1f, m_values, false);
	}
}
