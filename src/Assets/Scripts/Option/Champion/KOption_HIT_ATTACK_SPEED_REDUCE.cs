/// <summary>
/// Gives the unit a HitAttackSpeedReduce buff built from this option's m_values.
/// </summary>
public class KOption_HIT_ATTACK_SPEED_REDUCE : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitAttackSpeedReduce, unit, -1f, m_values, false);
	}
}
