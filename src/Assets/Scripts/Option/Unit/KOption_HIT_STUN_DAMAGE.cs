/// <summary>
/// Gives the unit a HitStunDamage buff built from this option's m_values.
/// </summary>
public class KOption_HIT_STUN_DAMAGE : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitStunDamage, unit, -1f, m_values, false);
	}
}
