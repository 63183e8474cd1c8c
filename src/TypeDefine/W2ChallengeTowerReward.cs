/*
 * A tower reward row streamed in a fixed order: a uint index, type and class strings, the reward
 * item index and count, and a monster level. UnSerialize mirrors Serialize step for step.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ChallengeTowerReward
	{
		public uint m_idx;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_itemCount;
		public int m_monsterLevel;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_class);
			ar.Write(m_itemIndex);
			ar.Write(m_itemCount);
			ar.Write(m_monsterLevel);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_class);
			reader.Read(out m_itemIndex);
			reader.Read(out m_itemCount);
			reader.Read(out m_monsterLevel);
			return;
		}	
	}
}
