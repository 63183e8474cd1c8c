/*
 * Reply to the init request: one result byte, 0 for SUCCESS and 1 for UNKNOWN_ERROR.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_INIT_NEW_VI
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		
		public PKT_HS2C_INIT_NEW_VI()
		{
		}
		
		public PKT_HS2C_INIT_NEW_VI( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
		}
	};
}
