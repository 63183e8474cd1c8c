/*
 * One enchant entry: a ushort slot and a long level, streamed in that order so the differing
 * widths line up on read.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2HeroEnchantInfo
	{
		public ushort m_enchantSlot;
		public long m_enchantLevel;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_enchantSlot);
			ar.Write(m_enchantLevel);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_enchantSlot);
			reader.Read(out m_enchantLevel);
			return;
		}	
	}
}
