/*
 * Request to enter a community by name, written as task id, community type byte and name in that
 * order; the reader constructor reads the same three fields back in the same order, so both ends
 * agree on the layout.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_ENTER_COMMUNITY
	{
		public uint m_taskId;
		public byte m_communityType;
		public string m_communityName;
		
		public PKT_C2HS_ENTER_COMMUNITY()
		{
		}
		
		public PKT_C2HS_ENTER_COMMUNITY(ref uint taskId, ref byte communityType, ref string communityName)
		{
			m_taskId = taskId;
			m_communityType = communityType;
			m_communityName = communityName;
		}
		
		public PKT_C2HS_ENTER_COMMUNITY( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_communityType);
			reader.Read(out m_communityName);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_communityType);
			ar.Write(m_communityName);
		}
	};
}
