/*
 * Mercenary list sent as a 16-bit count and then each W2MercenaryInfo in turn; reading builds a
 * new object per entry and appends it, so list order matches wire order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MERCENARY_LIST
	{
		public List<TypeDefine.W2MercenaryInfo> m_mercenaryList;
		
		public PKT_HS2C_GET_MERCENARY_LIST()
		{
			m_mercenaryList = new List<TypeDefine.W2MercenaryInfo>();
		}
		
		public PKT_HS2C_GET_MERCENARY_LIST( ref PacketReader reader ) : this()
		{
			m_mercenaryList = new List<TypeDefine.W2MercenaryInfo>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2MercenaryInfo __value = new TypeDefine.W2MercenaryInfo(); __value.UnSerialize( ref reader );
					m_mercenaryList.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// The count is cast to UInt16, which limits a list to 65535 entries; an empty list is
			// just a count of 0.
			ar.Write((UInt16)m_mercenaryList.Count);
			foreach (TypeDefine.W2MercenaryInfo _value in m_mercenaryList)
			{
				TypeDefine.W2MercenaryInfo __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
