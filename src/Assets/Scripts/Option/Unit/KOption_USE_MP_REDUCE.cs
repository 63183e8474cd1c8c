/// <summary>
/// Adds the first option value to m_useMpRatio, so repeated applications accumulate.
/// </summary>
public class KOption_USE_MP_REDUCE : KOption
{
	public override void ApplyAbility()
	{
		m_ability.m_useMpRatio += m_values[0];
	}
}
