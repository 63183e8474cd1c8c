/// <summary>
/// Copies the first option value into both m_limitRangeDamagePer and m_limitRangePer.
/// </summary>
public class KOption_RANGE_PER_DMG : KOption
{
	public override void ApplyAbility()
	{
		m_ability.m_limitRangeDamagePer = m_values[0];
		m_ability.m_limitRangePer = m_values[0];
	}
}
