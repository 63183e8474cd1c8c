/*
 * Sends only an equip slot number as a ushort. Unlike the equip request, it carries no task id or
 * item id.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_UNEQUIP_ITEM
	{
		public ushort m_equipSlot;
		
		public PKT_C2HS_UNEQUIP_ITEM()
		{
		}
		
		public PKT_C2HS_UNEQUIP_ITEM(ref ushort equipSlot)
		{
			m_equipSlot = equipSlot;
		}
		
		public PKT_C2HS_UNEQUIP_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_equipSlot);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_equipSlot);
		}
	};
}
