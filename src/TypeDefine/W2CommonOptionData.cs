/*
 * Extends the option row with eight per-slot values, weapon through gloves. The base option fields
 * are streamed first, and the eight ints follow in declaration order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2CommonOptionData : W2OptionData
	{
		public int m_weapon;
		public int m_armor;
		public int m_helmet;
		public int m_boots;
		public int m_necklace;
		public int m_earing;
		public int m_ring;
		public int m_gloves;

		public override void Serialize(ref PelveVio.PacketWriter ar)
		{
			base.Serialize(ref ar);
			ar.Write(m_weapon);
			ar.Write(m_armor);
			ar.Write(m_helmet);
			ar.Write(m_boots);
			ar.Write(m_necklace);
			ar.Write(m_earing);
			ar.Write(m_ring);
			ar.Write(m_gloves);
			return;
		}
		public override void UnSerialize(ref PelveVio.PacketReader reader)
		{
			// Reading the base part first matches Serialize; calling it later would fill the base
			// option fields with slot values.
			base.UnSerialize(ref reader);
			reader.Read(out m_weapon);
			reader.Read(out m_armor);
			reader.Read(out m_helmet);
			reader.Read(out m_boots);
			reader.Read(out m_necklace);
			reader.Read(out m_earing);
			reader.Read(out m_ring);
			reader.Read(out m_gloves);
			return;
		}	
	}
}
