/// <summary>
/// Sets m_immuneFreez on the ability; this option ignores its values.
/// </summary>
public class KOption_IMMUNE_FREEZ : KOption
{
	public override void ApplyAbility()
	{
		m_ability.m_immuneFreez = true;
	}
}
