/*
 * Answers a lobby return with a result byte and then a 64-bit experience total. Its enum adds
 * NOT_HAVE_PORTAL_STONE as 2 beside success and unknown error.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_RETURN_LOBBY
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			NOT_HAVE_PORTAL_STONE = 2,
		}
		
		public byte m_result;
		public long m_currentExp; //! 로비로 귀환시 누적된 경험치
		
		public PKT_HS2C_RETURN_LOBBY()
		{
		}
		
		public PKT_HS2C_RETURN_LOBBY(ref byte result, ref long currentExp)
		{
			m_result = result;
			m_currentExp = currentExp;
		}
		
		public PKT_HS2C_RETURN_LOBBY( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_currentExp);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_currentExp);
		}
	};
}
