/// <summary>
/// Sets the ability's floor recovery to a fixed 100, ignoring the option values.
/// </summary>
public class KOption_FLOOR_RECOVERY : KOption
{
	public override void ApplyAbility()
	{
		m_ability.m_floorRecovery = 100f;
	}
}
