/*
 * Chat message with an item attached: community type, then the item's own serialized form, then
 * the text; Serialize and the reader constructor must keep this field order to stay in step.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_CHAT_MSG_ITEM
	{
		public byte m_communityType;
		public TypeDefine.W2Item m_item;
		public string m_chatMsg;
		
		public PKT_C2HS_CHAT_MSG_ITEM()
		{
			m_item = new TypeDefine.W2Item();
		}
		
		public PKT_C2HS_CHAT_MSG_ITEM(ref byte communityType, ref TypeDefine.W2Item item, ref string chatMsg)
		{
			m_communityType = communityType;
			m_item = item;
			m_chatMsg = chatMsg;
		}
		
		/// <summary>
		/// Chains to this() so m_item exists before UnSerialize fills it.
		/// </summary>
		public PKT_C2HS_CHAT_MSG_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_communityType);
			m_item.UnSerialize( ref reader );
			reader.Read(out m_chatMsg);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_communityType);
			m_item.Serialize( ref ar );
			ar.Write(m_chatMsg);
		}
	};
}
