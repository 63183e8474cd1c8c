using System.Collections.Generic;

//! KMapData 던전 층 테이블 한 줄 (KDataManager.DoLoopMap / GetMapData). 목록은 값이 있을 때 만들어진다.
public class KMapData
{
    public int m_floor;
    public int m_count;                 //! 몬스터 수
    public List<int> m_monsterIndexs;
    public int m_bossCount;
    public List<int> m_bossIndexs;
    public List<int> m_bonusBossIndexs;
}
