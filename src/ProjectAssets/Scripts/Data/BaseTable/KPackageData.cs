using UnityEngine;

/// <summary>
/// 상점데이터
/// </summary>
public class KPackageData 
{
    /// <summary>
    /// Index and bonus index are unsigned here, while KShopData uses int for its indices.
    /// </summary>
    public uint m_index;
    public string m_name;
    public string m_imageName;
    public string m_description;

    //판매여부
    public int m_selling;
    //분류 ID
    public int m_groupID;

    /// <summary>
    /// Hero level and floor ranges are stored as separate min/max pairs.
    /// </summary>
    public int m_buyHeroLevelMin;
    public int m_buyHeroLevelMax;
    public int m_buyFloorLevelMin;
    public int m_buyFloorLevelMax;

    //가격종류 (ex: gold,system)
    public int m_priceType;
    public int m_price;

    //보너스 아이템
    public uint m_bonusIndex;
    public int m_bonusCount;

    //중복구매 제한 설정( 0 / 횟수 )
    public int m_dupulicateBuy;
    //스토어용 ID
    public string m_productID;
}
