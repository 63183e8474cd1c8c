/*
 * Two tower progress counters, written and read in the same order. HeroInfo streams this record
 * last, after its world record.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class HeroTowerInfo
	{
		public int m_clearFloor;
		public int m_lastRewardFloor;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_clearFloor);
			ar.Write(m_lastRewardFloor);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_clearFloor);
			reader.Read(out m_lastRewardFloor);
			return;
		}	
	}
}
