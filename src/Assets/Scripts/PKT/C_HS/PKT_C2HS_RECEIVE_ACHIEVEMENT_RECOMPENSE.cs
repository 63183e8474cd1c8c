/*
 * Asks for the recompense of one achievement, named by an int achievement type, under a task id.
 * Both values travel task id first, and the reader constructor must read them in the order
 * Serialize writes them.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE
	{
		public uint m_taskId;
		public int m_achieveType;
		
		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE()
		{
		}
		
		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref uint taskId, ref int achieveType)
		{
			m_taskId = taskId;
			m_achieveType = achieveType;
		}
		
		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_achieveType);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_achieveType);
		}
	};
}
