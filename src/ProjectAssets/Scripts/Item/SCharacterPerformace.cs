/// <summary>
/// Plain int counters; any field that is never set reads as zero.
/// </summary>
public class KPerformanceData
{
    public int m_armor; //방어
    public int m_accesory; //악세
    public int m_weapon; //무기
    public int m_optionSTR; //ST옵션
    public int m_optionVIT; //CN옵션
    public int m_optionINT; //IN옵션 
}
