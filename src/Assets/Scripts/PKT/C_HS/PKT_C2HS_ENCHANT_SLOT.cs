/*
 * Sends a task id and a slot type, written and read in that order as a uint then a ushort. The
 * default constructor leaves both at zero.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_ENCHANT_SLOT
	{
		public uint m_taskId;
		public ushort m_slotType;
		
		public PKT_C2HS_ENCHANT_SLOT()
		{
		}
		
		public PKT_C2HS_ENCHANT_SLOT(ref uint taskId, ref ushort slotType)
		{
			m_taskId = taskId;
			m_slotType = slotType;
		}
		
		public PKT_C2HS_ENCHANT_SLOT( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_slotType);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_slotType);
		}
	};
}
