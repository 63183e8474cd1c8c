using UnityEngine;
using System;
using System.Collections.Generic;

//! KMailManager 우편함: 서버가 보낸 우편 목록, 새 우편 알림 개수
public class KMailManager : KMonoSingletonGeneratable<KMailManager>
{
    #region Members

    List<KMail> m_mails = new List<KMail>();
    int m_noticeMailCount;

    #endregion

    #region Methods

    public List<KMail> Mails
    {
        get { return m_mails; }
    }

    //! 서버가 알려 준 우편 개수 (우편 목록을 요청하면 0 으로 돌린다)
    public int NoticeMailCount
    {
        set { m_noticeMailCount = value; }
    }

    public bool Init()
    {
        m_mails.Clear();
        m_noticeMailCount = 0;
        return true;
    }

    //! 우편을 넣는다. 같은 우편이 다시 오면 새 정보로 바꾼다.
    public void AddMail(KMail mail)
    {
        for (int i = 0; i < m_mails.Count; ++i)
        {
            if (m_mails[i].m_mailInfo.m_mailId == mail.m_mailInfo.m_mailId)
            {
                m_mails[i] = mail;
                return;
            }
        }
        m_mails.Add(mail);
    }

    public KMail GetMail(ulong mailID)
    {
        for (int i = 0; i < m_mails.Count; ++i)
        {
            if (m_mails[i].m_mailInfo.m_mailId == mailID)
            {
                return m_mails[i];
            }
        }
        return null;
    }

    //! 받은(수령한) 우편을 지운다.
    public void RemoveMail(ulong mailID)
    {
        m_mails.RemoveAll(mail => mail.m_mailInfo.m_mailId == mailID);
    }

    //! 최신 우편(번호가 큰 것)이 위로
    public void Sort()
    {
        m_mails.Sort((KMail x, KMail y) => y.m_mailInfo.m_mailId.CompareTo(x.m_mailInfo.m_mailId));
    }

    //! 로비에 표시할 우편 개수: 받은 목록과 서버 알림 중 큰 값
    public int GetMailCount()
    {
        return Math.Max(m_mails.Count, m_noticeMailCount);
    }

    #endregion
}
