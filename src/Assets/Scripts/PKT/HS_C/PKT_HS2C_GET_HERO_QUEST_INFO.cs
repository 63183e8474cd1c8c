/*
 * Carries one W2QuestInfo; the default constructor allocates it and the reader constructor lets it
 * unserialize itself.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_HERO_QUEST_INFO
	{
		public TypeDefine.W2QuestInfo m_questInfo;
		
		public PKT_HS2C_GET_HERO_QUEST_INFO()
		{
			m_questInfo = new TypeDefine.W2QuestInfo();
		}
		
		public PKT_HS2C_GET_HERO_QUEST_INFO( ref PacketReader reader ) : this()
		{
			m_questInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			m_questInfo.Serialize( ref ar );
		}
	};
}
