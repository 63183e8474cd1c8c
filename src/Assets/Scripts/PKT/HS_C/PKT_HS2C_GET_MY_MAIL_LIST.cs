/*
 * Mail list sent as a 16-bit count followed by each MailInfo; the reader constructor decodes
 * entries into fresh objects and Serialize writes the count and then every entry in list order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_MAIL_LIST
	{
		public List<TypeDefine.MailInfo> m_mailList;
		
		public PKT_HS2C_GET_MY_MAIL_LIST()
		{
			m_mailList = new List<TypeDefine.MailInfo>();
		}
		
		/// <summary>
		/// m_mailList refers to the caller's list itself, so later changes to either list show in
		/// both.
		/// </summary>
		public PKT_HS2C_GET_MY_MAIL_LIST(ref List<TypeDefine.MailInfo> mailList)
		{
			m_mailList = mailList;
		}
		
		public PKT_HS2C_GET_MY_MAIL_LIST( ref PacketReader reader ) : this()
		{
			m_mailList = new List<TypeDefine.MailInfo>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.MailInfo __value = new TypeDefine.MailInfo(); __value.UnSerialize( ref reader );
					m_mailList.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// The count goes out as UInt16, so at most 65535 mails fit in one packet.
			ar.Write((UInt16)m_mailList.Count);
			foreach (TypeDefine.MailInfo _value in m_mailList)
			{
				TypeDefine.MailInfo __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
