//! KTowerData 도전의 탑 테이블 한 줄, 층별 (KDataManager.DoLoopTower)
public class KTowerData
{
    public int m_floor;
    public eITEM_TYPE m_itemType;       //! 클리어 보상
    public eITEM_CLASS m_itemClass;
    public int m_itemIndex;
    public int m_itemCount;
    public int m_level;                 //! 몬스터 레벨 (추천 레벨)
    public int m_health;
    public int m_attack;
    public int m_defense;
    public int m_addBossCount;          //! 추가 보스 수
    public int m_addBossBuffCount;      //! 추가 보스마다 붙는 버프 수
    public int m_minionCount;
    public int m_bossIndex;
}
