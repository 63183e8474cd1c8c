/*
 * Travel bag items sent as a 16-bit count followed by each W2SimpleItem; the reader constructor
 * decodes one fresh object per entry and Serialize writes them in list order.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_TRAVELBAG_ITEMS
	{
		public List<TypeDefine.W2SimpleItem> m_storageItems;
		
		public PKT_HS2C_GET_MY_TRAVELBAG_ITEMS()
		{
			m_storageItems = new List<TypeDefine.W2SimpleItem>();
		}
		
		public PKT_HS2C_GET_MY_TRAVELBAG_ITEMS( ref PacketReader reader ) : this()
		{
			m_storageItems = new List<TypeDefine.W2SimpleItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2SimpleItem __value = new TypeDefine.W2SimpleItem(); __value.UnSerialize( ref reader );
					m_storageItems.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			// Written as UInt16, so the bag list holds at most 65535 entries on the wire.
			ar.Write((UInt16)m_storageItems.Count);
			foreach (TypeDefine.W2SimpleItem _value in m_storageItems)
			{
				TypeDefine.W2SimpleItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
