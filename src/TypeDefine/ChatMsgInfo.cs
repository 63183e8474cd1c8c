/*
 * Holds one chat message and writes it to, or fills it from, a packet stream field by field.
 * Serialize and UnSerialize use the same order, and the wire layout depends on it.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class ChatMsgInfo
	{
		public byte m_chatType;
		public string m_senderName;
		public string m_chatMsg;
		public int m_timeStamp;
		public short m_reserved1;
		public short m_reserved2;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_chatType);
			ar.Write(m_senderName);
			ar.Write(m_chatMsg);
			ar.Write(m_timeStamp);
			ar.Write(m_reserved1);
			ar.Write(m_reserved2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			// The one-byte chat type comes first, before the strings.
			reader.Read(out m_chatType);
			reader.Read(out m_senderName);
			reader.Read(out m_chatMsg);
			reader.Read(out m_timeStamp);
			reader.Read(out m_reserved1);
			reader.Read(out m_reserved2);
			return;
		}	
	}
}
