/*
 * Singleton for the local user. Init creates a KUser once. ChampInfo returns that user's current
 * champion, and GetSelectItem scans the warehouse for the item whose ID matches m_selectItemID,
 * giving null if none does. Both read m_user, so Init has to run before either is used.
 */
using UnityEngine;

/// <summary>
/// 유저 정보 
/// </summary>
public class KMy : KMonoSingletonGeneratable<KMy>
{
    //유저 정보 입니다.
    KUser m_user = null;
    public KUser User {  get { return m_user; } }

    public ulong m_selectItemID = 0;

    public KChampionInfo ChampInfo
    {
        get
        {
            return m_user.m_currentChampion;
        }
    }

    public bool Init()
    {
        if (m_user == null)
        {
            m_user = new KUser();
        }

        return true;
    }

    public KItem GetSelectItem()
    {
        for (int i = 0; i < m_user.m_warehouse.Count; i++)
        {
            KItem item = m_user.m_warehouse[i];
            if (item.m_ID == m_selectItemID)
            {
                return item;
            }
        }
        return null;
    }
}
