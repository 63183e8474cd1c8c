/*
 * Sends a task id, a target equip slot and an item id. Both methods handle them in that fixed
 * order, so any new field must go into both methods at the same place.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_EQUIP_ITEM
	{
		public uint m_taskId;
		public ushort m_equipSlot;
		public ulong m_itemId;
		
		public PKT_C2HS_EQUIP_ITEM()
		{
		}
		
		public PKT_C2HS_EQUIP_ITEM(ref uint taskId, ref ushort equipSlot, ref ulong itemId)
		{
			m_taskId = taskId;
			m_equipSlot = equipSlot;
			m_itemId = itemId;
		}
		
		public PKT_C2HS_EQUIP_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_equipSlot);
			reader.Read(out m_itemId);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_equipSlot);
			ar.Write(m_itemId);
		}
	};
}
