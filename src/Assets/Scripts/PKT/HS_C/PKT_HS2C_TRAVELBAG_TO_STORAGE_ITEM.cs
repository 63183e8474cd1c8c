/*
 * Answers a move to storage with a result byte and a list of ids, laid out as the result, a UInt16
 * count and each id in list order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public List<ulong> m_itemIds;
		
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM()
		{
			m_itemIds = new List<ulong>();
		}
		
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref byte result, ref List<ulong> itemIds)
		{
			m_result = result;
			m_itemIds = itemIds;
		}
		
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			m_itemIds = new List<ulong>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					ulong __value = new UInt64(); reader.Read(out __value);
					m_itemIds.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			// The reader loops exactly this many times, so the list must stay at 65535 ids or
			// fewer. An empty list sends zero and comes back as an empty list.
			ar.Write((UInt16)m_itemIds.Count);
			foreach (ulong _value in m_itemIds)
			{
				ulong __value = _value;
				ar.Write(__value);
			}
		}
	};
}
