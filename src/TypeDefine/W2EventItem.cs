/*
 * An event reward entry: event id and day index, then the embedded simple item, which streams its
 * own fields after them.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2EventItem
	{
		public ulong m_eventId;
		public int m_dayIndex;
		public W2SimpleItem m_item = new W2SimpleItem();

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_eventId);
			ar.Write(m_dayIndex);
			m_item.Serialize(ref ar);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_eventId);
			reader.Read(out m_dayIndex);
			m_item.UnSerialize(ref reader);
			return;
		}	
	}
}
