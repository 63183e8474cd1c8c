/*
 * Chat message whose entire body is one ChatMsgInfo that serializes itself; the default
 * constructor creates it so the reader constructor can fill it.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_CHAT_MSG
	{
		public TypeDefine.ChatMsgInfo m_chatMsg;
		
		public PKT_HS2C_CHAT_MSG()
		{
			m_chatMsg = new TypeDefine.ChatMsgInfo();
		}
		
		public PKT_HS2C_CHAT_MSG( ref PacketReader reader ) : this()
		{
			m_chatMsg.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			m_chatMsg.Serialize( ref ar );
		}
	};
}
