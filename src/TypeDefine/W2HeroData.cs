/*
 * A hero table row: index and name, four base stats, a weapon value and a travel bag slot count.
 * Both methods stream these eight fields in the same order, and the name is the only string.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2HeroData
	{
		public int m_idx;
		public string m_name;
		public int m_str;
		public int m_vit;
		public int m_dex;
		public int m_int;
		public int m_weapon;
		public int m_travelBagSlotCount;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_idx);
			ar.Write(m_name);
			ar.Write(m_str);
			ar.Write(m_vit);
			ar.Write(m_dex);
			ar.Write(m_int);
			ar.Write(m_weapon);
			ar.Write(m_travelBagSlotCount);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_idx);
			reader.Read(out m_name);
			reader.Read(out m_str);
			reader.Read(out m_vit);
			reader.Read(out m_dex);
			reader.Read(out m_int);
			reader.Read(out m_weapon);
			reader.Read(out m_travelBagSlotCount);
			return;
		}	
	}
}
