/// <summary>
/// Gives the unit a HitAttackSpeedSec buff built from this option's m_values.
/// </summary>
public class KOption_HIT_ATTACK_SPEED_SEC : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.HitAttackSpeedSec, unit, -1f, m_values, false);
	}
}
