/*
 * Notice whose body is one int mail count, read and written as that single value.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_NOTICE_MAIL_COUNT
	{
		public int m_mailCount;
		
		public PKT_HS2C_NOTICE_MAIL_COUNT()
		{
		}
		
		public PKT_HS2C_NOTICE_MAIL_COUNT( ref PacketReader reader ) : this()
		{
			reader.Read(out m_mailCount);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_mailCount);
		}
	};
}
