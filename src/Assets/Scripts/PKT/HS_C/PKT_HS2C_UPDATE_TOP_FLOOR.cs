/*
 * Carries a single int top floor value. Serialize and the reader constructor each handle just that
 * one field.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_UPDATE_TOP_FLOOR
	{
		public int m_topFloor; //! 최상위 층
		
		public PKT_HS2C_UPDATE_TOP_FLOOR()
		{
		}
		
		public PKT_HS2C_UPDATE_TOP_FLOOR(ref int topFloor)
		{
			m_topFloor = topFloor;
		}
		
		public PKT_HS2C_UPDATE_TOP_FLOOR( ref PacketReader reader ) : this()
		{
			reader.Read(out m_topFloor);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_topFloor);
		}
	};
}
