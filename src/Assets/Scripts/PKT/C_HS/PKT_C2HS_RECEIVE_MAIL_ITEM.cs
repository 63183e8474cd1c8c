/*
 * Request to take a mail's attachments: task id, then the 64-bit mail id, the order both Serialize
 * and the reader constructor use.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_RECEIVE_MAIL_ITEM
	{
		public uint m_taskId;
		public ulong m_mailID;
		
		public PKT_C2HS_RECEIVE_MAIL_ITEM()
		{
		}
		
		public PKT_C2HS_RECEIVE_MAIL_ITEM(ref uint taskId, ref ulong mailID)
		{
			m_taskId = taskId;
			m_mailID = mailID;
		}
		
		public PKT_C2HS_RECEIVE_MAIL_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_mailID);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_mailID);
		}
	};
}
