/*
 * Describes a hero and streams it through a packet writer or reader. The flat fields go first,
 * then the status, world and tower sub-records, each of which streams its own fields in turn. The
 * nested objects are created with the instance, so UnSerialize fills the existing objects in place
 * rather than allocating new ones.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class HeroInfo
	{
		public ulong m_heroId;
		public ulong m_accountId;
		public uint m_heroIndex;
		public long m_exp;
		public int m_travelBagSlotCount;
		public byte m_isMain;
		public int m_completeTutorialIndex;
		public int m_heroLevel;
		public int m_statPoint;
		/// <summary>
		/// These are created eagerly; if any of the three were set to null, both methods would
		/// throw NullReferenceException.
		/// </summary>
		public HeroStatus m_statusInfo = new HeroStatus();
		public HeroWorldInfo m_worldInfo = new HeroWorldInfo();
		public HeroTowerInfo m_towerInfo = new HeroTowerInfo();

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_heroId);
			ar.Write(m_accountId);
			ar.Write(m_heroIndex);
			ar.Write(m_exp);
			ar.Write(m_travelBagSlotCount);
			ar.Write(m_isMain);
			ar.Write(m_completeTutorialIndex);
			ar.Write(m_heroLevel);
			ar.Write(m_statPoint);
			m_statusInfo.Serialize(ref ar);
			m_worldInfo.Serialize(ref ar);
			m_towerInfo.Serialize(ref ar);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_heroId);
			reader.Read(out m_accountId);
			reader.Read(out m_heroIndex);
			reader.Read(out m_exp);
			reader.Read(out m_travelBagSlotCount);
			reader.Read(out m_isMain);
			reader.Read(out m_completeTutorialIndex);
			reader.Read(out m_heroLevel);
			reader.Read(out m_statPoint);
			m_statusInfo.UnSerialize(ref reader);
			m_worldInfo.UnSerialize(ref reader);
			m_towerInfo.UnSerialize(ref reader);
			return;
		}	
	}
}
