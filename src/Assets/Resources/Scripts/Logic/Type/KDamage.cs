/// <summary>
/// Plain damage record: critical flag, base damage and four elemental amounts.
/// </summary>
public class KDamage
{
    public bool		m_critical;
	public float	m_damage;
	public float	m_coldDamage;
	public float	m_fireDamage;
	public float	m_lightningDamage;
	public float	m_poisonDamage;
}
