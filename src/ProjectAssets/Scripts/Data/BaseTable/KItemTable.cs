using System.Collections.Generic;

/// <summary>
/// Base row shared by every item kind; the weapon, armor, accessory and consumable classes below
/// extend it.
/// </summary>
public class KItemData
{
    public int m_index;
    public string m_name;
    public eITEM_CLASS m_class;	// 아이템 등급 노멀/매직/유니크/일반아이템=0
    public string m_fileName;
    public string m_image;
    public int m_maxStackCount;	// 한번에 얻을수 있는 소비아이템 개수 (Class가 소비인경우 1보다 큰수)
    public string m_description;
    public int m_dropFloor;		//드랍 층수
    public int m_requireLevel;  //장착 필요 레벨
    public eITEM_CATEGORY m_category; //아템종류 (F/S,Armor,Wepon,Boss)
    public eITEM_TYPE m_type;   //세부종류 (체력포션,마나포션,갑옷,투구,어깨보호대,글러브,무기,반지,목걸이)
    public eITEM_SLOT m_slot;   //장착 슬롯
    
    /// <summary>
    /// m_optionCount is a separate field, so it can differ from m_options.Count; m_options stays
    /// null until assigned.
    /// </summary>
    public int m_optionCount;
    public List<int> m_options;
   
    public int m_setIndex;  //Set 옵션

    public int m_PvariationMin;         //Physical Attack Variation min
    public int m_PvariationMax;	        //Physical Attack Variation max
}

public class KWeaponItemData : KItemData
{
    public float m_weaponDamage;	    // 공격 기본 데미지 min
    public float m_damageGapMin;
    public float m_damageGapMax;	    // 공격 기본 데미지 max
   
    public int m_actionIndex;	    // 공격시 모션 번호
    public float m_range;          // 무기 범위
    public float m_weaponSpeed;       // 속도
}

public class KArmorItemData : KItemData
{
    public float m_defense;   // 갑옷 기본 방어력
    public float m_hp;         // 방어구 추가 HP
    public int m_hpVariation;  // Hp 변동률
}

public class KAccesoryItemData : KItemData
{
    public float m_resist;		// 악세사리 방마력
}


public class KConsumableItemData : KItemData
{
}
