/*
 * Sends the accumulated experience as a single int. Serialize and the reader constructor each
 * touch only that one field.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_LEVEL_UP
	{
		public int m_accoumExp; //! 서버에서 받은 누적 경험치
		
		public PKT_C2HS_LEVEL_UP()
		{
		}
		
		public PKT_C2HS_LEVEL_UP(ref int accoumExp)
		{
			m_accoumExp = accoumExp;
		}
		
		public PKT_C2HS_LEVEL_UP( ref PacketReader reader ) : this()
		{
			reader.Read(out m_accoumExp);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_accoumExp);
		}
	};
}
