/*
 * Sends a list of achievement infos as a UInt16 count followed by each entry's own serialized
 * bytes, with no result or task id. The reader constructor reads the count, then creates and fills
 * one entry per step. A count of zero yields an empty list.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_ACHIEVEMENT_INFOS
	{
		public List<TypeDefine.W2AchievementInfo> m_userAchievementInfo;
		
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS()
		{
			m_userAchievementInfo = new List<TypeDefine.W2AchievementInfo>();
		}
		
		/// <summary>
		/// Keeps the caller's list itself, not a copy, and Serialize reads its Count, so it must
		/// not be null.
		/// </summary>
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref List<TypeDefine.W2AchievementInfo> userAchievementInfo)
		{
			m_userAchievementInfo = userAchievementInfo;
		}
		
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS( ref PacketReader reader ) : this()
		{
			m_userAchievementInfo = new List<TypeDefine.W2AchievementInfo>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2AchievementInfo __value = new TypeDefine.W2AchievementInfo(); __value.UnSerialize( ref reader );
					m_userAchievementInfo.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write((UInt16)m_userAchievementInfo.Count);
			foreach (TypeDefine.W2AchievementInfo _value in m_userAchievementInfo)
			{
				TypeDefine.W2AchievementInfo __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
