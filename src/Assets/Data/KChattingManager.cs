using UnityEngine;
using System;
using System.Collections.Generic;

//! KChattingManager 채팅 채널과 채팅/디버그 메시지 보관 (오래된 것부터 버린다)
public class KChattingManager : KMonoSingletonGeneratable<KChattingManager>
{
    #region Members

    public const int MAX_CHAT_MESSAGE = 50;
    public const int MAX_DEBUG_MESSAGE = 100;

    string m_channel = string.Empty;
    List<KChatMessage> m_chatMessages = new List<KChatMessage>();
    List<KChatMessage> m_debugMessages = new List<KChatMessage>();

    #endregion

    #region Methods

    public string Channel
    {
        get { return m_channel; }
    }

    public List<KChatMessage> Messages
    {
        get { return m_chatMessages; }
    }

    public List<KChatMessage> DebugMessages
    {
        get { return m_debugMessages; }
    }

    public bool Init()
    {
        m_channel = string.Empty;
        m_chatMessages.Clear();
        m_debugMessages.Clear();
        return true;
    }

    //! 현재 시각 (1970-01-01 UTC 부터의 초, 서버 채팅 메시지와 같은 단위)
    public static int GetLocalTimeStamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public void SetChannel(string channel)
    {
        m_channel = channel;
    }

    public void AddChatMessage(eCHATTING_TYPE type, string nick, string msg, int timestamp)
    {
        Add(m_chatMessages, MAX_CHAT_MESSAGE, new KChatMessage(type, timestamp, nick, msg));
    }

    public void AddDebugMessage(string msg)
    {
        Add(m_debugMessages, MAX_DEBUG_MESSAGE, new KChatMessage(eCHATTING_TYPE.CHANNEL, GetLocalTimeStamp(), "Debug", msg));
        Debug.Log(msg);
    }

    void Add(List<KChatMessage> messages, int max, KChatMessage message)
    {
        messages.Add(message);
        if (messages.Count > max)
        {
            messages.RemoveRange(0, messages.Count - max);
        }
    }

    #endregion
}
