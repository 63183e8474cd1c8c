/*
 * Mail attachment items sent as a 16-bit count then each W2MailItem, decoded into a new object per
 * entry and appended in wire order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_MAIL_ITEM_LIST
	{
		public List<TypeDefine.W2MailItem> m_itemList;
		
		public PKT_HS2C_GET_MY_MAIL_ITEM_LIST()
		{
			m_itemList = new List<TypeDefine.W2MailItem>();
		}
		
		public PKT_HS2C_GET_MY_MAIL_ITEM_LIST( ref PacketReader reader ) : this()
		{
			m_itemList = new List<TypeDefine.W2MailItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2MailItem __value = new TypeDefine.W2MailItem(); __value.UnSerialize( ref reader );
					m_itemList.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// UInt16 count caps the list at 65535 entries; zero items is just a count of 0.
			ar.Write((UInt16)m_itemList.Count);
			foreach (TypeDefine.W2MailItem _value in m_itemList)
			{
				TypeDefine.W2MailItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
