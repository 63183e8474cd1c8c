using System.Collections.Generic;
using TypeDefine;

//! KMail 받은 우편 하나: 우편 정보와 첨부 아이템/용병 (우편 패킷들이 채운다)
public class KMail
{
    public MailInfo m_mailInfo;
    public List<W2MailItem> m_items = new List<W2MailItem>();
    public List<W2MailMercenary> m_mercenarys = new List<W2MailMercenary>();

    public void AddItem(W2MailItem item)
    {
        m_items.Add(item);
    }
}
