/*
 * Three floor values streamed in a fixed order. HeroInfo calls these methods between its status
 * and tower records, so any layout change here shifts everything that follows.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class HeroWorldInfo
	{
		public int m_portalFloor;
		public int m_currentFloor;
		public int m_topFloor;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_portalFloor);
			ar.Write(m_currentFloor);
			ar.Write(m_topFloor);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_portalFloor);
			reader.Read(out m_currentFloor);
			reader.Read(out m_topFloor);
			return;
		}	
	}
}
