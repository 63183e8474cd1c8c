/*
 * Pairs a player level with a stat block. The level is streamed first, then the embedded
 * HeroStatus writes or reads its four values.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2HeroGrowData
	{
		public int m_playerLevel;
		public HeroStatus m_statusInfo = new HeroStatus();

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_playerLevel);
			m_statusInfo.Serialize(ref ar);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_playerLevel);
			m_statusInfo.UnSerialize(ref reader);
			return;
		}	
	}
}
