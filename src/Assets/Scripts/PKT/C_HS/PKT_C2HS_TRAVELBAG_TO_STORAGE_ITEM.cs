/*
 * Sends a task id and a list of item ids, laid out as the task id, a UInt16 count and the ids in
 * list order. For example, two ids give a count of 2 followed by both ids. The reader constructor
 * rebuilds a two-entry list from that.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM
	{
		public uint m_taskId;
		public List<ulong> m_itemIds; //! 클라이언트는 itemId 리스트와 태스크 아이디만 보낸다.
		
		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM()
		{
			m_itemIds = new List<ulong>();
		}
		
		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM(ref uint taskId, ref List<ulong> itemIds)
		{
			m_taskId = taskId;
			m_itemIds = itemIds;
		}
		
		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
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
			ar.Write(m_taskId);
			ar.Write((UInt16)m_itemIds.Count);
			foreach (ulong _value in m_itemIds)
			{
				ulong __value = _value;
				ar.Write(__value);
			}
		}
	};
}
