/*
 * Answers an achievement recompense request with a result byte and one achievement info. The
 * result comes first, then the info serializes itself. The reader constructor relies on this()
 * creating m_userAchievementInfo before UnSerialize fills it. The same info type also appears in
 * the achievement list and update packets.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public TypeDefine.W2AchievementInfo m_userAchievementInfo;
		
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE()
		{
			m_userAchievementInfo = new TypeDefine.W2AchievementInfo();
		}
		
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref byte result, ref TypeDefine.W2AchievementInfo userAchievementInfo)
		{
			m_result = result;
			m_userAchievementInfo = userAchievementInfo;
		}
		
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			m_userAchievementInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			m_userAchievementInfo.Serialize( ref ar );
		}
	};
}
