/*
 * Hero enchant infos sent as a 16-bit count followed by that many entries, each serialized by the
 * entry type itself; the reader constructor loops the count, decoding each entry into a fresh
 * object, and Serialize mirrors it.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_HERO_ENCHANT_INFOS
	{
		public List<TypeDefine.W2HeroEnchantInfo> m_enchantInfos;
		
		public PKT_HS2C_GET_HERO_ENCHANT_INFOS()
		{
			m_enchantInfos = new List<TypeDefine.W2HeroEnchantInfo>();
		}
		
		public PKT_HS2C_GET_HERO_ENCHANT_INFOS( ref PacketReader reader ) : this()
		{
			m_enchantInfos = new List<TypeDefine.W2HeroEnchantInfo>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2HeroEnchantInfo __value = new TypeDefine.W2HeroEnchantInfo(); __value.UnSerialize( ref reader );
					m_enchantInfos.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// The count travels as UInt16, so at most 65535 entries fit on the wire.
			ar.Write((UInt16)m_enchantInfos.Count);
			foreach (TypeDefine.W2HeroEnchantInfo _value in m_enchantInfos)
			{
				TypeDefine.W2HeroEnchantInfo __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
