/*
 * The minimal item identity: id, class, type, index, count and a one-byte sales flag. W2Item
 * streams it first, and W2EventItem streams it after its event id and day index.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2SimpleItem
	{
		public ulong m_itemId;
		public ushort m_itemClass;
		public ushort m_itemType;
		public uint m_itemIndex;
		public int m_itemCount;
		public byte m_prohibitionOfSales;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_itemId);
			ar.Write(m_itemClass);
			ar.Write(m_itemType);
			ar.Write(m_itemIndex);
			ar.Write(m_itemCount);
			ar.Write(m_prohibitionOfSales);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_itemId);
			reader.Read(out m_itemClass);
			reader.Read(out m_itemType);
			reader.Read(out m_itemIndex);
			reader.Read(out m_itemCount);
			reader.Read(out m_prohibitionOfSales);
			return;
		}	
	}
}
