/// <summary>
/// Gives the unit a HitAttackSpeed buff built from this option's m_values.
/// </summary>
public class KOption_HIT_ATTACK_SPEED : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitAttackSpeed, unit, -1f, m_values, false);
	}
}
