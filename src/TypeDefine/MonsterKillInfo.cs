/*
 * Two kill counters, normal then boss, written and read in that order so both sides of the stream
 * agree on the layout.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class MonsterKillInfo
	{
		public int m_monsterKill;
		public int m_bossMonsterKill;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_monsterKill);
			ar.Write(m_bossMonsterKill);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_monsterKill);
			reader.Read(out m_bossMonsterKill);
			return;
		}	
	}
}
