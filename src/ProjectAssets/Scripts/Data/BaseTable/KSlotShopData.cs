using System;
using UnityEngine;

/// <summary>
/// 상점데이터
/// </summary>
[Serializable]
public class KSlotShopData
{
    public int m_index;
    public string m_description;
    public int m_slotType;

    public int m_buyCount;
    public int m_afterCount;

    // 가격종류 (ex: gold,system)
    public int m_priceType;
    public int m_price;
}

/// <summary>
/// 가챠 데이터
/// </summary>
[Serializable]
public class KGambleData
{
    public int m_index;
    public string m_imageName;
    public string m_desc;
    public int m_slotType;
    /// <summary>
    /// Here the price type is ePRICE_TYPE, while KSlotShopData keeps a plain int for the same
    /// field.
    /// </summary>
    public ePRICE_TYPE m_priceType;
    public int m_price;
}
