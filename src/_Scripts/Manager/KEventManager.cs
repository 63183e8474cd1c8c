/*
 * Holds the event list, each event's daily reward items and the record of rewards already
 * received. Add calls fill these lists and Clear empties them. IsNewRewardEvent checks each
 * enabled event through IsNewReward, which asks GetReceivedDays which days were received and
 * whether any was received today.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TypeDefine;

//! KEventManager 이벤트(출석 등) 목록, 날짜별 보상 아이템, 받은 보상 기록
public class KEventManager : KMonoSingletonGeneratable<KEventManager>
{
    #region Members

    List<EventInfo> m_events = new List<EventInfo>();
    List<W2EventItem> m_eventItems = new List<W2EventItem>();
    List<W2EventRecompenseInfo> m_recompenses = new List<W2EventRecompenseInfo>();

    #endregion

    #region Methods

    /// <summary>
    /// Events and EventItems return the stored lists themselves, so a caller that changes them
    /// changes this manager's state.
    /// </summary>
    public List<EventInfo> Events
    {
        get { return m_events; }
    }

    public List<W2EventItem> EventItems
    {
        get { return m_eventItems; }
    }

    public bool Init()
    {
        Clear();
        return true;
    }

    public void Clear()
    {
        m_events.Clear();
        m_eventItems.Clear();
        m_recompenses.Clear();
    }

    public void AddEvent(EventInfo info)
    {
        m_events.Add(info);
    }

    public void AddEventItem(W2EventItem item)
    {
        m_eventItems.Add(item);
    }

    public void AddRecompense(W2EventRecompenseInfo info)
    {
        m_recompenses.Add(info);
    }

    //! 진행 중인 이벤트 중 오늘 아직 보상을 받지 않았고 받을 날짜 보상이 남은 것이 있는가
    public bool IsNewRewardEvent()
    {
        for (int i = 0; i < m_events.Count; ++i)
        {
            EventInfo info = m_events[i];
            // An event counts only when m_isEnable is nonzero.
            if (0 != info.m_isEnable && IsNewReward(info.m_eventId))
            {
                return true;
            }
        }
        return false;
    }

    bool IsNewReward(ulong eventID)
    {
        bool todayReceived;
        List<int> receivedDays = GetReceivedDays(eventID, out todayReceived);
        // A reward received today rules the event out, even if other days remain.
        if (todayReceived)
        {
            return false;
        }

        // Example: an event has items for days 1, 2 and 3, and records exist for days 1 and 2 from
        // earlier dates. The method returns true because day 3 has no record.
        for (int i = 0; i < m_eventItems.Count; ++i)
        {
            W2EventItem item = m_eventItems[i];
            if (item.m_eventId == eventID && false == receivedDays.Contains(item.m_dayIndex))
            {
                return true;
            }
        }
        return false;
    }

    //! eventID 의 보상을 받은 날짜들. 오늘 받은 것이 있으면 todayReceived
    public List<int> GetReceivedDays(ulong eventID, out bool todayReceived)
    {
        List<int> receivedDays = new List<int>();
        todayReceived = false;
        for (int i = 0; i < m_recompenses.Count; ++i)
        {
            W2EventRecompenseInfo recompense = m_recompenses[i];
            if (recompense.m_eventId != eventID)
            {
                continue;
            }

            receivedDays.Add(recompense.m_dayIndex);

            DateTime recvTime;
            // Dates are compared by local calendar day. A receive time that does not parse still
            // counts its day as received, but it never marks today.
            if (DateTime.TryParse(recompense.m_recvTime, out recvTime) && recvTime.Date == DateTime.Now.Date)
            {
                todayReceived = true;
            }
        }
        return receivedDays;
    }

    #endregion
}
