/*
 * Carries an event record to and from a packet stream, with its begin and end times kept as
 * strings rather than parsed dates. Both methods walk the fields in one shared order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class EventInfo
	{
		public ulong m_eventId;
		public string m_title;
		public string m_beginTime;
		public string m_endTime;
		public int m_eventType;
		public int m_isEnable;
		public short m_reserved1;
		public short m_reserved2;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_eventId);
			ar.Write(m_title);
			ar.Write(m_beginTime);
			ar.Write(m_endTime);
			ar.Write(m_eventType);
			ar.Write(m_isEnable);
			ar.Write(m_reserved1);
			ar.Write(m_reserved2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			// The read order mirrors Serialize exactly; any mismatch would misalign every later
			// field.
			reader.Read(out m_eventId);
			reader.Read(out m_title);
			reader.Read(out m_beginTime);
			reader.Read(out m_endTime);
			reader.Read(out m_eventType);
			reader.Read(out m_isEnable);
			reader.Read(out m_reserved1);
			reader.Read(out m_reserved2);
			return;
		}	
	}
}
