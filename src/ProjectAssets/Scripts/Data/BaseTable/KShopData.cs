using UnityEngine;

/// <summary>
/// 상점데이터
/// </summary>
public class KShopData 
{
    /// <summary>
    /// m_packageIndex is an int, but KPackageData.m_index is a uint, so a cast is needed when
    /// matching them.
    /// </summary>
    public int m_index;

    public string m_name;
    public string m_imageName;
    public string m_description;

    // 구매 보상 아이템
    public int m_itemIndex;
    public int m_itemCount;

    // 보너스 보상 아이템( 광고 보고 획득 )
    public int m_bonusItemIndex;
    public int m_bonusItemCount;

    // 판매 패키지 인덱스
    public int m_packageIndex;

    // 광고 제외 구매 가능 개수 ( 0 : 제한 없음 )
    public int m_buyPossibleCount;

    // 결제 화폐 종류
    public int m_priceType;

    // 결제 금액
    public int m_priceCount;

    // 스토어 ID
    public string m_productID;
}
