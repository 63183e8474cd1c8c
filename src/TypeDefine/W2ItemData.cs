/*
 * The base item table row shared by the accessory, armor and consumable rows, which stream these
 * fields before their own. It holds identity strings, stack, drop and level limits, an option
 * count, six fixed option slots and a set index, all streamed in declaration order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ItemData
	{
		public int m_idx;
		public string m_type;
		public string m_slot;
		public string m_name;
		public string m_class;
		public int m_maxStackCount;
		public int m_dropFloor;
		public int m_requireLevel;
		/// <summary>
		/// All six option slots are always streamed, whatever m_optionCnt holds; the count is just
		/// another value on the stream.
		/// </summary>
		public int m_optionCnt;
		public int m_option1;
		public int m_option2;
		public int m_option3;
		public int m_option4;
		public int m_option5;
		public int m_option6;
		public int m_setIndex;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_type);
			ar.Write(m_slot);
			ar.Write(m_name);
			ar.Write(m_class);
			ar.Write(m_maxStackCount);
			ar.Write(m_dropFloor);
			ar.Write(m_requireLevel);
			ar.Write(m_optionCnt);
			ar.Write(m_option1);
			ar.Write(m_option2);
			ar.Write(m_option3);
			ar.Write(m_option4);
			ar.Write(m_option5);
			ar.Write(m_option6);
			ar.Write(m_setIndex);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_type);
			reader.Read(out m_slot);
			reader.Read(out m_name);
			reader.Read(out m_class);
			reader.Read(out m_maxStackCount);
			reader.Read(out m_dropFloor);
			reader.Read(out m_requireLevel);
			reader.Read(out m_optionCnt);
			reader.Read(out m_option1);
			reader.Read(out m_option2);
			reader.Read(out m_option3);
			reader.Read(out m_option4);
			reader.Read(out m_option5);
			reader.Read(out m_option6);
			reader.Read(out m_setIndex);
			return;
		}	
	}
}
