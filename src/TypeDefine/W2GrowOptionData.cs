/*
 * Per-floor growth values for item strength, vitality and intelligence. They are streamed as four
 * ints with the floor id first, in the same order both ways.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2GrowOptionData
	{
		public int m_floorID;
		public int m_itemStr;
		public int m_itemVit;
		public int m_itemInt;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_floorID);
			ar.Write(m_itemStr);
			ar.Write(m_itemVit);
			ar.Write(m_itemInt);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_floorID);
			reader.Read(out m_itemStr);
			reader.Read(out m_itemVit);
			reader.Read(out m_itemInt);
			return;
		}	
	}
}
