/*
 * Pairs an item id with a unit cost and streams the two in that order: the ulong id, then the int
 * cost.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class ItemInfoForSell
	{
		public ulong m_itemId;
		public int m_unitCost;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_itemId);
			ar.Write(m_unitCost);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_itemId);
			reader.Read(out m_unitCost);
			return;
		}	
	}
}
