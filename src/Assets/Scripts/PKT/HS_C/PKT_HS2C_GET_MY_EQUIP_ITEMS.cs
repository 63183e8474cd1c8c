/*
 * Equipped items sent as a 16-bit count then each W2EquipItem; the reader constructor decodes them
 * one by one into fresh objects and Serialize writes them back in list order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_EQUIP_ITEMS
	{
		public List<TypeDefine.W2EquipItem> m_equipItems;
		
		public PKT_HS2C_GET_MY_EQUIP_ITEMS()
		{
			m_equipItems = new List<TypeDefine.W2EquipItem>();
		}
		
		public PKT_HS2C_GET_MY_EQUIP_ITEMS( ref PacketReader reader ) : this()
		{
			m_equipItems = new List<TypeDefine.W2EquipItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2EquipItem __value = new TypeDefine.W2EquipItem(); __value.UnSerialize( ref reader );
					m_equipItems.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// Written as UInt16, so the list can hold at most 65535 entries on the wire.
			ar.Write((UInt16)m_equipItems.Count);
			foreach (TypeDefine.W2EquipItem _value in m_equipItems)
			{
				TypeDefine.W2EquipItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
