/*
 * Mercenaries attached to mail, sent as a 16-bit count then each W2MailMercenary; reading decodes
 * each into a new object and appends it, and Serialize writes them back in list order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST
	{
		public List<TypeDefine.W2MailMercenary> m_mercenaryList;
		
		public PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST()
		{
			m_mercenaryList = new List<TypeDefine.W2MailMercenary>();
		}
		
		public PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref PacketReader reader ) : this()
		{
			m_mercenaryList = new List<TypeDefine.W2MailMercenary>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2MailMercenary __value = new TypeDefine.W2MailMercenary(); __value.UnSerialize( ref reader );
					m_mercenaryList.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// The UInt16 count limits the list to 65535 entries; an empty list is a count of 0.
			ar.Write((UInt16)m_mercenaryList.Count);
			foreach (TypeDefine.W2MailMercenary _value in m_mercenaryList)
			{
				TypeDefine.W2MailMercenary __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
