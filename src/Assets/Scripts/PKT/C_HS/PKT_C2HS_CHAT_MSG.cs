/*
 * Client-to-host chat message: a community type byte followed by the text, written by Serialize
 * and read back by the reader constructor in that same order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_CHAT_MSG
	{
		public byte m_communityType;
		public string m_chatMsg;
		
		public PKT_C2HS_CHAT_MSG()
		{
		}
		
		public PKT_C2HS_CHAT_MSG(ref byte communityType, ref string chatMsg)
		{
			m_communityType = communityType;
			m_chatMsg = chatMsg;
		}
		
		public PKT_C2HS_CHAT_MSG( ref PacketReader reader ) : this()
		{
			reader.Read(out m_communityType);
			reader.Read(out m_chatMsg);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_communityType);
			ar.Write(m_chatMsg);
		}
	};
}
