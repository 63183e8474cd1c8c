/*
 * Answers a level-up with a result byte, the int level and the hero status. The status writes its
 * own bytes after the two scalars. The reader constructor fills the status instance that this()
 * creates.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_LEVEL_UP
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public int m_level;
		public TypeDefine.HeroStatus m_statusInfo;
		
		public PKT_HS2C_LEVEL_UP()
		{
			m_statusInfo = new TypeDefine.HeroStatus();
		}
		
		public PKT_HS2C_LEVEL_UP(ref byte result, ref int level, ref TypeDefine.HeroStatus statusInfo)
		{
			m_result = result;
			m_level = level;
			m_statusInfo = statusInfo;
		}
		
		public PKT_HS2C_LEVEL_UP( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_level);
			m_statusInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_level);
			m_statusInfo.Serialize( ref ar );
		}
	};
}
