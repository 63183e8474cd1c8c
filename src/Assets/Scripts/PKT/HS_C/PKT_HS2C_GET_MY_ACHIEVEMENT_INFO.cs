/*
 * Achievement list read as a 16-bit count followed by that many W2AchievementInfo entries, each
 * decoded into a new object and appended; an empty list arrives as a count of 0.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_ACHIEVEMENT_INFO
	{
		public List<TypeDefine.W2AchievementInfo> m_achievementInfo;
		
		public PKT_HS2C_GET_MY_ACHIEVEMENT_INFO()
		{
			m_achievementInfo = new List<TypeDefine.W2AchievementInfo>();
		}
		
		public PKT_HS2C_GET_MY_ACHIEVEMENT_INFO( ref PacketReader reader ) : this()
		{
			m_achievementInfo = new List<TypeDefine.W2AchievementInfo>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2AchievementInfo __value = new TypeDefine.W2AchievementInfo(); __value.UnSerialize( ref reader );
					m_achievementInfo.Add(__value);
				}
			}
		}
	};
}
