/*
 * Requests a refine of the item named by m_itemID. It sends the task id and then the item id, and
 * the reader constructor takes them back in that order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_REFINE_ITEM
	{
		public uint m_taskId;
		public ulong m_itemID;
		
		public PKT_C2HS_REFINE_ITEM()
		{
		}
		
		public PKT_C2HS_REFINE_ITEM(ref uint taskId, ref ulong itemID)
		{
			m_taskId = taskId;
			m_itemID = itemID;
		}
		
		public PKT_C2HS_REFINE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_itemID);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_itemID);
		}
	};
}
