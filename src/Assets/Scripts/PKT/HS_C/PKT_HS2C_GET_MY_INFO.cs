using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply with a single result byte, where 0 is Result.SUCCESS; read and written as that one
	/// byte.
	/// </summary>
	public class PKT_HS2C_GET_MY_INFO
	{
		public enum Result : byte
		{
			SUCCESS = 0,
		}
		
		public byte m_result;
		
		public PKT_HS2C_GET_MY_INFO()
		{
		}
		
		public PKT_HS2C_GET_MY_INFO( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
		}
	};
}
