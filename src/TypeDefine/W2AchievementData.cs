/*
 * An achievement table row streamed field by field: the index, a type string and a target count,
 * then the reward item index and count and a title index. Both methods follow the same order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2AchievementData
	{
		public int m_idx;
		public string m_type;
		public int m_targetCount;
		public int m_itemIndex;
		public int m_itemCount;
		public int m_titleIndex;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_targetCount);
			ar.Write(m_itemIndex);
			ar.Write(m_itemCount);
			ar.Write(m_titleIndex);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_targetCount);
			reader.Read(out m_itemIndex);
			reader.Read(out m_itemCount);
			reader.Read(out m_titleIndex);
			return;
		}	
	}
}
