/*
 * A decomposition row: index, type and class strings, the resulting item index, and a min and max
 * amount. Both methods stream the six fields in one fixed order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ItemDecompositionData
	{
		public int m_idx;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_min;
		public int m_max;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_class);
			ar.Write(m_itemIndex);
			ar.Write(m_min);
			ar.Write(m_max);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_class);
			reader.Read(out m_itemIndex);
			reader.Read(out m_min);
			reader.Read(out m_max);
			return;
		}	
	}
}
