/// <summary>
/// Gives the unit a PotionStun buff built from this option's m_values.
/// </summary>
public class KOption_POTION_STUN : KOption
{
	public override void ApplyAbility(KUnit unit)
	{
		unit.AgentBuff.AddBuff(eBUFF_TYPE.PotionStun, unit, -1f, m_values, false);
	}
}
