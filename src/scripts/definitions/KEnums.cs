// 게임 전역 열거형. 상태 머신(Ktl.ConfigureDelegate)은 값 이름으로 "<STATE>_ENTER/UPDATE/EXIT" 메서드를 찾고,
// 데이터 테이블/설정 값은 Enum.Parse 로 이름을 읽는다. 서버/테이블의 정수 값과 배열 인덱스로도 쓰이므로 순서를 바꾸지 말 것.

//! 씬 (KSceneManager 의 배열 인덱스: 0부터 연속, MAX 마지막)
public enum eSCENE_TYPE
{
    NONE,
    TITLE,
    CREDIT,
    PROLOGUE,
    LOBBY,
    GAME,
    TOWER,
    TEST,
    MAX,
}

//! 타이틀 씬 상태 (KTitleScene)
public enum eTITLE_STATE
{
    NONE,
    CI,
    WAITING,
    LOGIN,
    AUTHBYGUEST,
    LOAD_DATA,
    NICKNAME,
}

//! 던전 게임 상태 (KGameManager)
public enum eGAME_STATE
{
    NONE,
    READY,
    FLOOR_PLAY,
    FLOOR_CLEAR,
    FLOOR_NEXT,
    FLOOR_DIE,
}

//! 도전의 탑 상태 (KTowerManager)
public enum eTOWER_STATE
{
    NONE,
    READY,
    PLAY,
    CLEAR,
    FAIL,
    END,
}

//! 프롤로그 상태 (KPrologueManager)
public enum ePROLOGUE_STATE
{
    NONE,
    READY,
    PLAY,
    END,
}

//! 가이드 상태 (KGuideSystem)
public enum eGUIDE_STATE
{
}

//! 맵 구역 상태 (KAgentZone)
public enum eZONE_STATE
{
}

//! 유닛 상태 (KUnit, KChampion, KMonster, KPet). MAX 는 초기값.
public enum eUNIT_STATE
{
    READY,
    GEN,
    STAND,
    PATROL,
    TRACE,
    ATTACK,
    SKILL,
    WAIT,
    FOLLOW,
    RETURN,
    GO,
    PARKOUR,
    STUN,
    FREEZE,
    GROGGY,
    PULL,
    DIE,
    RESURRECTION,
    SUCCESS,
    MAX,
}

//! 유닛 등급 (서버의 몬스터 타입 값)
public enum eUNIT_GRADE
{
    NORMAL,
    SPECIAL,
    UNIQUE,
    EPIC,
}

//! 팀
public enum eTEAM_TYPE
{
    RED,
    BLUE,
    MAX,
}

//! 드랍 아이템 상태 (KDropItem)
public enum eDROPITEM_STATE
{
    STAY,
    PICKUP,
    DISAPPEAR,
}

//! 카메라 상태 (KCameraManager)
public enum eCAMERA_STATE
{
    NONE,
    LOBBY_READY,
    LOBBY,
    GAME,
}

//! 미사일 이동 방식 (KMissile)
public enum eMISSILE_TYPE
{
    STRAIGHT,
    GUIDED,
    FIXED_POS,
}

//! 공격 속성 (PHYSICAL 이 기본값)
public enum eELEMENT
{
    PHYSICAL,
    FIRE,
    COLD,
    LIGHTNING,
    POISON,
}

//! 유닛 쉐이더 (데이터 테이블의 이름)
public enum eSHADER_TYPE
{
    NORMAL,
    SPECIAL,
    UNIQUE,
}

//! 맵 스팟 (존 파일의 정수 값)
public enum eSPOT_TYPE
{
    GATE,
    START,
    GOAL,
    GEN,
    ENEMY,
}

//! 아이템 종류 (서버/테이블 값)
public enum eITEM_TYPE
{
    WEAPON,
    ARMOR,
    HELMET,
    BOOTS,
    NECKLACE,
    EARRING,
    RING,
    GLOVES,
    CONSUMABLE,
}

//! 장착 슬롯 (서버 슬롯 번호 - 1, 캐릭터 창 "equips/0".."7")
public enum eITEM_SLOT
{
    WEAPON,
    ARMOR,
    HELMET,
    BOOTS,
    NECKLACE,
    EARRING,
    RING,
    GLOVES,
    MAX,
}

//! 아이템 분류 (창고 탭 0..3, 마스터리 슬롯)
public enum eITEM_CATEGORY
{
    WEAPON,
    WEAR,
    ACCESSORY,
    CONSUMABLE,
    NONE,
}

//! 아이템 등급
public enum eITEM_CLASS
{
    NORMAL,
    RARE,
    LEGEND,
    SET,
    MAX,
}

//! 옵션 등급
public enum eOPTION_CLASS
{
    NORMAL,
    LEGEND,
}

//! 옵션 종류 ("KOption_" + 이름 클래스가 있으면 그 클래스가 효과를 낸다)
public enum eOPTION_TYPE
{
    ATTACK_SPEED,
    CRITICAL_PER,
    CRITICAL_DMG,
    FLOOR_RECOVERY,
    HIT_GOLD,
    HIT_POISON,
    HIT_THUNDER,
    IMMUNE_STUN,
    IN_RANGE_DMG,
    USE_MP_REDUCE,
}

//! 버프 종류 (버프는 "KBuff" + 이름, 디버프는 "KDebuff" + 이름 클래스)
public enum eBUFF_TYPE
{
    AttackSpeed,
    AttackSpeedReduce,
    AttackSpeedSec,
    AutoHpPotion,
    AutoMpPotion,
    Barrier,
    Burn,
    ChargeDamage,
    Cold,
    ColdDamage,
    DamageDefIncrease,
    DamageDefReduce,
    DamageDefenseIncrease,
    DamageDefenseReduce,
    DamageFreezeDamage,
    DamageSlow,
    DamageSlowDamage,
    DamageStun,
    DamageStunDamage,
    DefIncrease,
    DefReduce,
    DefenseUp,
    FireDamage,
    Freeze,
    Fury,
    Groggy,
    GroundFire,
    GroundPoison,
    HitAttackSpeed,
    HitAttackSpeedReduce,
    HitAttackSpeedSec,
    HitDefenseIncrease,
    HitDefenseReduce,
    HitFreezeDamage,
    HitGold,
    HitHealReduce,
    HitPoison,
    HitPull,
    HitRangeReduce,
    HitSlow,
    HitSlowDamage,
    HitStunDamage,
    HitSuckHP,
    HitThunder,
    HpIncrease,
    InRangeAddDamage,
    Lightning,
    LightningDamage,
    Meteo,
    MissilePiercing,
    MissileThunder,
    OutRangeAddDamage,
    Poison,
    PoisonDamage,
    PotionStun,
    PowerUp,
    RangeReduce,
    ReflectDamage,
    RegenHP,
    SkillAfterDamage,
    Slow,
}

//! 버프 글자 (etc/buff 스프라이트 buff_001..)
public enum eBUFF_FONT
{
    IMMUNE,
    ATK_UP,
    ATK_DOWN,
    RANGE_DOWN,
    HEAL_DOWN,
    DEF_UP,
    DEF_DOWN,
    ATK_SPEED_UP,
    ATK_SPEED_DOWN,
    HEAL,
    SUCK,
    STUN,
    FREEZE,
    SLOW,
    RAGE_MODE,
    DODGE,
    POISON,
    BURN,
}

//! 가격 종류 (상점 탭 "0".."3", 테이블/서버 값)
public enum ePRICE_TYPE
{
    AD,
    CASH,
    DIAMOND,
    GOLD,
}

//! 랭킹 종류 (랭킹 창 탭 "0", "1")
public enum eRANK_TYPE
{
    RANK_DUNGEON,
    RANK_TOWER,
}

//! 채팅 종류 (서버 채팅 타입 값)
public enum eCHATTING_TYPE
{
    CHANNEL,
    NOTICE,
}

//! 메시지 박스 버튼 구성
public enum eMASSEGE_TYPE
{
    OK,
    OK_CANCEL,
}

//! 임무 종류
public enum eQUEST_TYPE
{
    KILL_MONSTER,
    KILL_BOSSMONSTER,
}

//! 업적 종류 (서버의 업적 타입 값)
public enum eACHIEVEMENT_TYPE
{
    KILL_MONSTER,
    KILL_BOSSMONSTER,
    CLEAR_FLOOR,
    CLEAR_TOWER,
    CHAMPION_LEVEL,
}

//! 언어 (설정 "KEY_SETTING_LANGUAGE", 기본 Korean)
public enum eLANGUAGE
{
    Korean,
}

//! 몬스터 데이터의 컨텐츠 종류 (KMonData.m_contentsType 가 int 라서 정수 상수)
public static class eCONTENTS_TYPE
{
    public const int TOWER = 1;
    public const int TOWER_BOSS = 2;
}

//! 동적 에셋 단계 (KIOSystem.CurrentMap 이 int 라서 정수 상수)
public static class eDYNAMIC_ASSET_LEVEL
{
    public const int NONE = 0;
}
