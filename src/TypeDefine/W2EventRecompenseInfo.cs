/*
 * Records one received event reward: event id, day index and receive time as a string, written and
 * read in that order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2EventRecompenseInfo
	{
		public ulong m_eventId;
		public int m_dayIndex;
		public string m_recvTime;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_eventId);
			ar.Write(m_dayIndex);
			ar.Write(m_recvTime);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_eventId);
			reader.Read(out m_dayIndex);
			reader.Read(out m_recvTime);
			return;
		}	
	}
}
