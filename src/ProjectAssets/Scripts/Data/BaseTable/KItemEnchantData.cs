/// <summary>
/// One enchant table row for the level in m_level, with separate cost, price and chance for normal
/// and special stones.
/// </summary>
public class KItemEnchant
{
    public int m_level;
    public int m_normalCount;       // 일반석 소모량
    public int m_normalPrice;       // 일반석 비용
    public float m_normalChance;     // 일반석 성공 확률
    public int m_specialCount;	    // 특수석 소모량
    public int m_specialPrice;	    // 특수석 비용
    public float m_specialChance;	// 특수석 성공 확률
    public float m_increment;	    // 옵션 증가율    (Option*(Increment[Level]^Param))
}
