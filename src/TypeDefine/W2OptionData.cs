using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	/// <summary>
	/// An option table row: index, type, grade, grow value and two min/max ranges.
	/// W2CommonOptionData streams these fields before its own, so changing this order also shifts
	/// every derived record.
	/// </summary>
	public class W2OptionData
	{
		public int m_idx;
		public string m_type;
		public int m_optionGrade;
		public int m_grow;
		public int m_min1;
		public int m_max1;
		public int m_min2;
		public int m_max2;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_optionGrade);
			ar.Write(m_grow);
			ar.Write(m_min1);
			ar.Write(m_max1);
			ar.Write(m_min2);
			ar.Write(m_max2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_optionGrade);
			reader.Read(out m_grow);
			reader.Read(out m_min1);
			reader.Read(out m_max1);
			reader.Read(out m_min2);
			reader.Read(out m_max2);
			return;
		}	
	}
}
