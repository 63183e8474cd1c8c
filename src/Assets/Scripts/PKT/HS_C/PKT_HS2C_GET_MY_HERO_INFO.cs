/*
 * Carries one HeroInfo, created by the default constructor and filled by its own UnSerialize.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_HERO_INFO
	{
		public TypeDefine.HeroInfo m_heroInfo;
		
		public PKT_HS2C_GET_MY_HERO_INFO()
		{
			m_heroInfo = new TypeDefine.HeroInfo();
		}
		
		public PKT_HS2C_GET_MY_HERO_INFO( ref PacketReader reader ) : this()
		{
			m_heroInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			m_heroInfo.Serialize( ref ar );
		}
	};
}
