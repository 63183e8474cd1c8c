/*
 * Carries one achievement info with no result byte. The body is only the info's own bytes, and the
 * reader constructor fills the instance made by this().
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_UPDATE_ACHIEVEMENT_DATA
	{
		public TypeDefine.W2AchievementInfo m_userAchievementInfo;
		
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA()
		{
			m_userAchievementInfo = new TypeDefine.W2AchievementInfo();
		}
		
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref TypeDefine.W2AchievementInfo userAchievementInfo)
		{
			m_userAchievementInfo = userAchievementInfo;
		}
		
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA( ref PacketReader reader ) : this()
		{
			m_userAchievementInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			m_userAchievementInfo.Serialize( ref ar );
		}
	};
}
