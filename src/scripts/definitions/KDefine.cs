using UnityEngine;

public class DEFINE
{
    /// <summary>
    /// Used by KChampionInfo.BagSlotCount to turn a slot count into a bag count.
    /// </summary>
    public static int BAG_SLOT_MAX_COUNT = 6;               //* 가방 하나의 칸 수.
    public static int LEVELUP_STAT_POINT = 5;               //? 레벨업 때 얻을 스탯의 수.
    public static int OPTION_MAX_COUNT = 6;                 //? 아이템에서 나올 수 있는 최대 옵션 개수.

    public static int BUY_WAREHOUSE_MAX_COUNT = 7;               //? 최대 구매 창고 수.
    public static int WAREHOUSE_SLOT_MAX_COUNT = 24;             //? 창고 한 칸의 칸 수.
	public static int INVENTORY_SLOT_MAX_COUNT = 30;             //? 인벤토리의 최대 칸 수.

    public static int ITEM_INCREASE_VALUE = 5;              //? 아이템의 인핸스스톤으로 수치 증가 값
    public static int DUGEON_MAX_FLOOR = 2000;
    public static int DUGEON_SECTION_FLOOR = 200;
    public static float COOLTIME_POTION = 5.0f;               //? 포션 사용 후 쿨타임
    public static float HP_POTION_RECOVERY_PER = 30.0f;               //? HP 회복 퍼센트
    public static int  ENCHANT_INCREASE_PERCENT = 5;     //? 인헨스스톤 증가 퍼센트

    /// <summary>
    /// Per stat point in KCharacterInfo.ApplyStatus: STR adds 20 defense and 1 attack, VIT adds 10
    /// HP, and INT adds 20 magic defense.
    /// </summary>
    public static float STR_PER_DEFENSE = 20;
    public static float STR_PER_ATTACK = 1;
    public static float VIT_PER_HP = 10;
    public static float INT_PER_RESIST = 20;
    /// <summary>
    /// Base of the value written to Dizzy in ApplyStatus, before the m_addMpPer percent is added.
    /// </summary>
    public static float BASE_MP = 600;				//기본 마나
    public static float REQUIRE_WHIRLWIND_MP = 20;      //강림필요 마나
    public static float BUFF_FIXED_TIME_1 = 3;      // 버프 고정시간
    public static int PICKUP_GOLD_LIMIT = 500;
}
