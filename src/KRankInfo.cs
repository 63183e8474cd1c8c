//! KRankInfo 랭킹 한 줄 (KRankManager 가 랭킹 패킷의 W2RankingInfo 에서 채운다)
public class KRankInfo
{
    public int m_rank;
    public int m_iconIndex;
    public string m_nickName;
    public int m_level;
    public int m_floorNumber;
}
