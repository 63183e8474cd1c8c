/*
 * A mail header streamed field by field: id, title, sender, limit time as a string, then two
 * reserved shorts. Serialize and UnSerialize must keep this order identical.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class MailInfo
	{
		public ulong m_mailId;
		public string m_title;
		public string m_sender;
		public string m_limiteTime;
		public short m_reserved1;
		public short m_reserved2;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_mailId);
			ar.Write(m_title);
			ar.Write(m_sender);
			ar.Write(m_limiteTime);
			ar.Write(m_reserved1);
			ar.Write(m_reserved2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_mailId);
			reader.Read(out m_title);
			reader.Read(out m_sender);
			reader.Read(out m_limiteTime);
			// The reserved shorts are still read so the stream position matches what Serialize
			// wrote.
			reader.Read(out m_reserved1);
			reader.Read(out m_reserved2);
			return;
		}	
	}
}
