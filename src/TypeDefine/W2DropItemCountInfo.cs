/*
 * Four drop counters, rare, legend, set and random box, streamed in that order. Swapping any two
 * in only one method would silently exchange their values on the other side.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2DropItemCountInfo
	{
		public int m_rareItemDropCount;
		public int m_legendItemDropCount;
		public int m_setItemDropCount;
		public int m_randomBoxDropCount;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_rareItemDropCount);
			ar.Write(m_legendItemDropCount);
			ar.Write(m_setItemDropCount);
			ar.Write(m_randomBoxDropCount);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_rareItemDropCount);
			reader.Read(out m_legendItemDropCount);
			reader.Read(out m_setItemDropCount);
			reader.Read(out m_randomBoxDropCount);
			return;
		}	
	}
}
