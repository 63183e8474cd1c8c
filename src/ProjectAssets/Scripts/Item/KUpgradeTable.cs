/// <summary>
/// Enchant record: armor, weapon and resist increases, gold and stone prices.
/// </summary>
public class KEnchantData
{
    public int m_armorUp;
    public float m_weaponUp;
    public int m_resistUp;
    public int m_priceGold;
    public int m_priceStone; //재료는 특수/겹치기/성공률 
}
