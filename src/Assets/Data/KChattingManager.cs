using UnityEngine;
using System;
using System.Collections.Generic;

//! KChattingManager 채팅 메시지 보관 (오래된 것부터 버린다). 채널은 서버가 기억하고, 디버그 메시지는 로그로만 남긴다.
public class KChattingManager : KMonoSingletonGeneratable<KChattingManager>
{
    #region Members

    public const int MAX_CHAT_MESSAGE = 50;

    List<KChatMessage> m_chatMessages = new List<KChatMessage>();

    #endregion

    #region Methods

    public List<KChatMessage> Messages
    {
        get { return m_chatMessages; }
    }

    public bool Init()
    {
        m_chatMessages.Clear();
        return true;
    }

    //! 현재 시각 (1970-01-01 UTC 부터의 초, 서버 채팅 메시지와 같은 단위)
    public static int GetLocalTimeStamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public void SetChannel(string channel)
    {
    }

    public void AddChatMessage(eCHATTING_TYPE type, string nick, string msg, int timestamp)
    {
        m_chatMessages.Add(new KChatMessage(type, timestamp, nick, msg));
        if (m_chatMessages.Count > MAX_CHAT_MESSAGE)
        {
            m_chatMessages.RemoveRange(0, m_chatMessages.Count - MAX_CHAT_MESSAGE);
        }
    }

    public void AddDebugMessage(string msg)
    {
        Debug.Log(msg);
    }

    #endregion
}
