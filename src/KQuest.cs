//! KQuest 임무 테이블 한 줄 (KDataManager.DoLoopQuest)
public class KQuest
{
    public int m_index;
    public eQUEST_TYPE m_type;
    public string m_description;
    public int m_tagetCount;
    public eITEM_TYPE m_itemType;
    public eITEM_CLASS m_itemClass;
    /// <summary>
    /// The reward item's index and its count come as a pair from the same table row.
    /// </summary>
    public int m_rewardItemIndex;
    public int m_rewardItemCount;
    public int m_floor;
}
