/*
 * One item option: an index and two values, streamed in a fixed order. W2Item writes a count of
 * these, then each option in list order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class ItemOption
	{
		public uint m_optionIndex;
		public int m_optionValue;
		public int m_optionValue2;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_optionIndex);
			ar.Write(m_optionValue);
			ar.Write(m_optionValue2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_optionIndex);
			reader.Read(out m_optionValue);
			reader.Read(out m_optionValue2);
			return;
		}	
	}
}
