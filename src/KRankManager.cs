/*
 * Keeps ranking entries per eRANK_TYPE. AddRank appends rows to a per-type list, SetMyRank stores
 * or updates one own entry per type, and Sort orders every list by ascending m_rank. The Current*
 * accessors read whichever type CurrentType selects, so callers set CurrentType before using them.
 * Rank lists and own entries live in two separate dictionaries, and Clear empties only the lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

//! KRankManager 랭킹을 관리해주는 매니저
public class KRankManager : KMonoSingletonGeneratable<KRankManager>
{
    #region Members

    eRANK_TYPE m_currentType;

    /// <summary>
    /// One list per type, created on the first AddRank for that type; rows stay in insertion order
    /// until Sort runs.
    /// </summary>
    Dictionary<eRANK_TYPE, List<KRankInfo>> m_rankInfors = new Dictionary<eRANK_TYPE, List<KRankInfo>>();
    Dictionary<eRANK_TYPE, KRankInfo> m_myRankInfo = new Dictionary<eRANK_TYPE, KRankInfo>();

    #endregion

    #region Methods

    public eRANK_TYPE CurrentType
    {
        get {
            return m_currentType;
        }

        set {
            m_currentType = value;
        }
    }

    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// Each list is emptied before the keys are dropped, so a list reference obtained earlier
    /// through GetRankList becomes empty too.
    /// </summary>
    public void Clear()
    {
        foreach (KeyValuePair<eRANK_TYPE, List<KRankInfo>> _pair in m_rankInfors)
        {
            List<KRankInfo> _values = _pair.Value;
            _values.Clear();
        }
        m_rankInfors.Clear();
    }

    public void Sort()
    {
        foreach(KeyValuePair<eRANK_TYPE, List<KRankInfo>> _pair in m_rankInfors)
        {
            List<KRankInfo> _values = _pair.Value;
            // Ascending by m_rank, e.g. ranks 3, 1, 2 become 1, 2, 3; List.Sort is not stable, so
            // rows with equal rank may swap places.
            _values.Sort((KRankInfo x, KRankInfo y) =>
            {
                if (x.m_rank > y.m_rank)
                    return 1;

                else if (x.m_rank < y.m_rank)
                    return -1;
                else
                    return 0;
            });
        }
    }

    public KRankInfo GetCurrentMyRankInfo()
    {
        return GetMyRankInfo(m_currentType);
    }

    public List<KRankInfo> GetCurrentRankList()
    {
        return GetRankList(m_currentType);
    }

    public KRankInfo GetMyRankInfo(eRANK_TYPE type)
    {
        // The indexer throws KeyNotFoundException if SetMyRank was never called for this type.
        KRankInfo _info = m_myRankInfo[type];

        return _info;
    }

    public List<KRankInfo> GetRankList(eRANK_TYPE type)
    {
        List<KRankInfo> _rankList;
        // An unknown type yields a new empty list that is not stored, so adding to it registers
        // nothing.
        if (!m_rankInfors.TryGetValue(type, out _rankList))
            _rankList = new List<KRankInfo>();

        return _rankList;      
    }

    public void AddRank(eRANK_TYPE type, int rank, int iconIndex, string nickName, int level, int floorNumber)
    {
        KRankInfo _info = new KRankInfo();
        _info.m_rank = rank;
        _info.m_iconIndex = iconIndex;
        _info.m_nickName = nickName;
        _info.m_level = level;
        _info.m_floorNumber = floorNumber;

        List<KRankInfo> _list;
        if(!m_rankInfors.TryGetValue(type, out _list))
        {
            _list = new List<KRankInfo>();
            m_rankInfors.Add(type, _list);
        }

        _list.Add(_info);
    }

    public void SetMyRank(eRANK_TYPE type, int rank, int iconIndex, string nickName, int level, int floorNumber)
    {
        KRankInfo _info;
        // An existing entry is updated in place, so a KRankInfo reference returned earlier by
        // GetMyRankInfo shows the new values.
        if (!m_myRankInfo.TryGetValue(type, out _info))
        {
            _info = new KRankInfo();
            m_myRankInfo.Add(type, _info);
        }
        else {
            _info = m_myRankInfo[type];
        }

        _info.m_rank = rank;
        _info.m_iconIndex = iconIndex;
        _info.m_nickName = nickName;
        _info.m_level = level;
        _info.m_floorNumber = floorNumber;
    }

    #endregion
}
