/*
 * Answers a decomposition request with a result byte, the decomposed ids and the items gained. The
 * layout is the result, then a UInt16 count with that many ids, then a second UInt16 count with
 * that many items. Each item writes and reads its own bytes, and the two lists can differ in
 * length.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_DECOMPOSITION_ITEM
	{
		/// <summary>
		/// m_result is a plain byte, so these members are stored through a byte cast and compared
		/// as byte values.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public List<ulong> m_itemIds; //! 분해된 아이템 목록
		public List<TypeDefine.W2SimpleItem> m_getItems; //! 획득한 아이템 목록
		
		public PKT_HS2C_DECOMPOSITION_ITEM()
		{
			m_itemIds = new List<ulong>();
			m_getItems = new List<TypeDefine.W2SimpleItem>();
		}
		
		public PKT_HS2C_DECOMPOSITION_ITEM(ref byte result, ref List<ulong> itemIds, ref List<TypeDefine.W2SimpleItem> getItems)
		{
			m_result = result;
			m_itemIds = itemIds;
			m_getItems = getItems;
		}
		
		public PKT_HS2C_DECOMPOSITION_ITEM( ref PacketReader reader ) : this()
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
			// This second list starts right after the last id. The id count read above must be
			// exact for this second count to land on the right bytes.
			m_getItems = new List<TypeDefine.W2SimpleItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2SimpleItem __value = new TypeDefine.W2SimpleItem(); __value.UnSerialize( ref reader );
					m_getItems.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write((UInt16)m_itemIds.Count);
			foreach (ulong _value in m_itemIds)
			{
				ulong __value = _value;
				ar.Write(__value);
			}
			ar.Write((UInt16)m_getItems.Count);
			foreach (TypeDefine.W2SimpleItem _value in m_getItems)
			{
				TypeDefine.W2SimpleItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
