/*
 * Reply to taking a mail's attachments: result byte, 64-bit mail id, then a 16-bit count and that
 * many W2MailItem entries, the order Serialize writes and the reader constructor reads.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_RECEIVE_MAIL_ITEM
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			INVENTORY_FULL = 2,
		}
		
		/// <summary>
		/// Compared against Result: 0 success, 1 unknown error, 2 inventory full; the item list is
		/// read whatever the result is.
		/// </summary>
		public byte m_result;
		public ulong m_mailID;
		public List<TypeDefine.W2MailItem> m_items;
		
		public PKT_HS2C_RECEIVE_MAIL_ITEM()
		{
			m_items = new List<TypeDefine.W2MailItem>();
		}
		
		public PKT_HS2C_RECEIVE_MAIL_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_mailID);
			m_items = new List<TypeDefine.W2MailItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2MailItem __value = new TypeDefine.W2MailItem(); __value.UnSerialize( ref reader );
					m_items.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_mailID);
			ar.Write((UInt16)m_items.Count);
			foreach (TypeDefine.W2MailItem _value in m_items)
			{
				TypeDefine.W2MailItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
