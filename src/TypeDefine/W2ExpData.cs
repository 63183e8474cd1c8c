/*
 * Maps a player level to an experience value; the int level comes before the long experience on
 * the stream.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ExpData
	{
		public int m_playerLevel;
		public long m_exp;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_playerLevel);
			ar.Write(m_exp);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_playerLevel);
			reader.Read(out m_exp);
			return;
		}	
	}
}
