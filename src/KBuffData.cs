/// <summary>
/// Holds one buff definition: its index, type, four flags, a type index, duration and two values.
/// </summary>
public class KBuffData
{
    public int m_index;
    public eBUFF_TYPE m_type;
    public bool m_isChampion;
    public bool m_isUnique;
    public bool m_isBoss;
    public bool m_isTower;
    public int m_typeIndex;
    public float m_duration;
    public float m_value1;
    public float m_value2;
}
