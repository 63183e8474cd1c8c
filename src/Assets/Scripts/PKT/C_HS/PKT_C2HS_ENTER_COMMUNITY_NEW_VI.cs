/*
 * Request to enter a community by type alone, with no name: a task id followed by the community
 * type byte, the same field order for Serialize and the reader constructor.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_ENTER_COMMUNITY_NEW_VI
	{
		public uint m_taskId;
		public byte m_communityType;
		
		public PKT_C2HS_ENTER_COMMUNITY_NEW_VI()
		{
		}
		
		public PKT_C2HS_ENTER_COMMUNITY_NEW_VI(ref uint taskId, ref byte communityType)
		{
			m_taskId = taskId;
			m_communityType = communityType;
		}
		
		public PKT_C2HS_ENTER_COMMUNITY_NEW_VI( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_communityType);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_communityType);
		}
	};
}
