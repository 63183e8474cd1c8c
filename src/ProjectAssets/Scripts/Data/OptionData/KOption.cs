using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 하나의 옵션 
/// </summary>
public class KOption
{
    //m_values는 최대 3개만 들어갈수 있다.
    public List<float> m_values = new List<float>();

    public KUnit m_unit;
    public KUnitAbility m_ability;
    public KItemData m_itemData;   //옵션이 속한 아이템 데이터
    public KItem m_item;    //옵션정보를 가진 아이템
    public int m_index; //옵션토큰

    /// <summary>
    /// All hooks are empty virtuals, so calling them on a plain KOption does nothing; subclasses
    /// override them.
    /// </summary>
    public virtual void Apply()
    {

    }

    //캐릭터 스탯을 계산할때 호출되며 능력치를 계산한다.
    public virtual void ApplyAbility()
    {

    }

    public virtual void ApplyAbility(KUnit unit)
    {
 
    }

    public virtual void ReleaseAblility()
    {

    }

    /// <summary>
    /// Sets only ability, item data and item; m_unit and m_values are left as they were.
    /// </summary>
    public void Init(KUnitAbility ability, KItemData itemData, KItem item)
    {
        m_ability = ability;
        m_itemData = itemData;
        m_item = item;
    }

}
