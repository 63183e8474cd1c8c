/*
 * Init request carrying task id, hero index and nickname; Serialize writes them in that order and
 * the reader constructor reads them back in the same order, so reordering one side breaks the
 * other.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_INIT_NEW_VI
	{
		public uint m_taskId;
		public uint m_heroIndex;
		public string m_nickName;
		
		public PKT_C2HS_INIT_NEW_VI()
		{
		}
		
		public PKT_C2HS_INIT_NEW_VI(ref uint taskId, ref uint heroIndex, ref string nickName)
		{
			m_taskId = taskId;
			m_heroIndex = heroIndex;
			m_nickName = nickName;
		}
		
		public PKT_C2HS_INIT_NEW_VI( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_heroIndex);
			reader.Read(out m_nickName);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_heroIndex);
			ar.Write(m_nickName);
		}
	};
}
