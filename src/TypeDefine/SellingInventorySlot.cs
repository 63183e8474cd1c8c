/*
 * A shop slot record streamed in a fixed order that mixes widths: a uint index, a string name, a
 * ushort slot type, two int counts, a byte price type and an int price.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class SellingInventorySlot
	{
		public uint m_idx;
		public string m_name;
		public ushort m_slotType;
		public int m_buyCnt;
		public int m_afterCnt;
		public byte m_priceType;
		public int m_price;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_name);
			ar.Write(m_slotType);
			ar.Write(m_buyCnt);
			ar.Write(m_afterCnt);
			// The price type is a single byte, so it is read back into a byte field to consume the
			// same width.
			ar.Write(m_priceType);
			ar.Write(m_price);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_name);
			reader.Read(out m_slotType);
			reader.Read(out m_buyCnt);
			reader.Read(out m_afterCnt);
			reader.Read(out m_priceType);
			reader.Read(out m_price);
			return;
		}	
	}
}
