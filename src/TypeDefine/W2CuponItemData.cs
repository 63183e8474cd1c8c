/*
 * A coupon reward row: index, coupon type index, type and class strings, then item index and
 * count. Both methods use the same sequence, so both ends agree on the layout.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2CuponItemData
	{
		public int m_idx;
		public int m_cuponTypeIndex;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_itemCount;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_cuponTypeIndex);
			ar.Write(m_type);
			ar.Write(m_class);
			ar.Write(m_itemIndex);
			ar.Write(m_itemCount);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_cuponTypeIndex);
			reader.Read(out m_type);
			reader.Read(out m_class);
			reader.Read(out m_itemIndex);
			reader.Read(out m_itemCount);
			return;
		}	
	}
}
