using UnityEngine;

//! KQuestManager 현재 임무와 진행도.
//! Progress 는 서버가 알려 준 진행도(보상 가능 여부), TempProgress 는 그 뒤 이 클라이언트에서 잡은 몬스터까지 더한 표시용 진행도.
public class KQuestManager : KMonoSingletonGeneratable<KQuestManager>
{
    #region Members

    int m_currentQuestIndex;
    int m_currentQuestProgress;
    int m_currentQuestTempProgress;

    #endregion

    #region Methods

    public int CurrentQuestIndex
    {
        get { return m_currentQuestIndex; }
    }

    public int CurrentQuestProgress
    {
        get { return m_currentQuestProgress; }
    }

    public int CurrentQuestTempProgress
    {
        get { return m_currentQuestTempProgress; }
    }

    public bool Init()
    {
        m_currentQuestIndex = 0;
        m_currentQuestProgress = 0;
        m_currentQuestTempProgress = 0;
        return true;
    }

    //! 서버의 임무 정보 / 진행 패킷
    public void SetQuest(int index, int progress)
    {
        m_currentQuestIndex = index;
        m_currentQuestProgress = progress;
        m_currentQuestTempProgress = progress;
    }

    //! 몬스터를 잡았을 때: 현재 임무가 그 종류면 표시용 진행도를 올린다. (목표 수까지)
    public void UpdataQuestProgress(eQUEST_TYPE type)
    {
        KQuest quest = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData(m_currentQuestIndex);
        if (null == quest || quest.m_type != type)
        {
            return;
        }

        if (m_currentQuestTempProgress < quest.m_tagetCount)
        {
            ++m_currentQuestTempProgress;
            if (null != KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();
            }
        }
    }

    #endregion
}
