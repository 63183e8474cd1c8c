/*
 * Requests a ranking by an int rank type under a task id. Both values go out and come back in the
 * same order, task id first.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_GET_RANKING
	{
		public uint m_taskId;
		public int m_rankType;
		
		public PKT_C2HS_GET_RANKING()
		{
		}
		
		public PKT_C2HS_GET_RANKING(ref uint taskId, ref int rankType)
		{
			m_taskId = taskId;
			m_rankType = rankType;
		}
		
		public PKT_C2HS_GET_RANKING( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_rankType);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_rankType);
		}
	};
}
