/// <summary>
/// Gives the unit a HitSlowDamage buff built from this option's m_values.
/// </summary>
public class KOption_HIT_SLOW_DAMAGE : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitSlowDamage, unit, -1f, m_values, false);
	}
}
