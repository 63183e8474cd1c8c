/*
 * An item cost row: index, type and class strings, then the unit cost, written and read in that
 * order by both methods.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ItemCostData
	{
		public int m_idx;
		public string m_type;
		public string m_class;
		public int m_unitCost;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_class);
			ar.Write(m_unitCost);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_class);
			reader.Read(out m_unitCost);
			return;
		}	
	}
}
