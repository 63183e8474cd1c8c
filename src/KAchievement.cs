/*
 * Keeps one achievement progress record per achievement type and answers whether any record has
 * reached its target. AddAchievement stores a new type in both a lookup dictionary and a list kept
 * in arrival order, and it updates the counts of a type already present. IsCompleteAchievement
 * compares each record's current count with the target from KDataManager's achievement data.
 */
using UnityEngine;
using System.Collections.Generic;

public class KAchievement
{
    public int m_index;
    public eACHIEVEMENT_TYPE m_type;
    public string m_description;
    public int m_tagetCount;
    public int m_rewardItemIndex;
    public int m_rewardItemCount;
    public int m_titleIndex;
}

public class KAchievementManager : KMonoSingletonGeneratable<KAchievementManager>
{
    Dictionary<eACHIEVEMENT_TYPE, TypeDefine.W2AchievementInfo> m_achievements = new Dictionary<eACHIEVEMENT_TYPE, TypeDefine.W2AchievementInfo>();
    List<TypeDefine.W2AchievementInfo> m_sortAchievements = new List<TypeDefine.W2AchievementInfo>();

    public List<TypeDefine.W2AchievementInfo> Achievements
    {
        get { return m_sortAchievements; }
    }

    public bool Init()
    {
        return true;
    }

    public void AddAchievement(TypeDefine.W2AchievementInfo info)
    {
        TypeDefine.W2AchievementInfo achi;
        // For a known type, the counts are copied onto the stored record and the passed object is
        // not kept. A new type is added to both collections.
        if (m_achievements.TryGetValue((eACHIEVEMENT_TYPE)info.m_achievementType, out achi))
        {
            achi.m_achievementType = info.m_achievementType;
            achi.m_currentCount = info.m_currentCount;
            achi.m_receivedCount = info.m_receivedCount;
        }
        else
        {
            m_achievements.Add((eACHIEVEMENT_TYPE)info.m_achievementType, info);
            m_sortAchievements.Add(info);
        }
    }

    public bool IsCompleteAchievement()
    {
        foreach (TypeDefine.W2AchievementInfo info in m_achievements.Values)
        {
            // The target row is looked up by type and received count. Records without a matching
            // row are skipped, and the first record that reaches its target returns true.
            KAchievement ach = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData((eACHIEVEMENT_TYPE)info.m_achievementType, info.m_receivedCount);
            if (ach == null)
                continue;

            if (ach.m_tagetCount <= info.m_currentCount)
                return true;
        }

        return false;
    }
}
