/*
 * Pairs an equipped item with its slot. The item is streamed before the slot index, the reverse of
 * the field declaration order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2EquipItem
	{
		public int m_slotIndex;
		public W2Item m_item = new W2Item();

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			m_item.Serialize(ref ar);
			ar.Write(m_slotIndex);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			m_item.UnSerialize(ref reader);
			reader.Read(out m_slotIndex);
			return;
		}	
	}
}
