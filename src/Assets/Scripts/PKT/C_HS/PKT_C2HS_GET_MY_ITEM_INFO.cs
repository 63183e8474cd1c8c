/*
 * Item-info request whose whole body is the task id, written by Serialize and read back by the
 * reader constructor.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_GET_MY_ITEM_INFO
	{
		public uint m_taskId;
		
		public PKT_C2HS_GET_MY_ITEM_INFO()
		{
		}
		
		public PKT_C2HS_GET_MY_ITEM_INFO(ref uint taskId)
		{
			m_taskId = taskId;
		}
		
		public PKT_C2HS_GET_MY_ITEM_INFO( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
		}
	};
}
