/*
 * An enchant cost row keyed by enchant level, giving gold and stone counts. The three ints are
 * written and read in the same order.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2EnchantCostData
	{
		public int m_enchantLevel;
		public int m_CountEnchantGold;
		public int m_CountEnchantStone;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_enchantLevel);
			ar.Write(m_CountEnchantGold);
			ar.Write(m_CountEnchantStone);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_enchantLevel);
			reader.Read(out m_CountEnchantGold);
			reader.Read(out m_CountEnchantStone);
			return;
		}	
	}
}
