/// <summary>
/// Sets m_immuneStun on the ability; this option ignores its values.
/// </summary>
public class KOption_IMMUNE_STUN : KOption
{
	public override void ApplyAbility()
	{
		m_ability.m_immuneStun = true;
	}
}
