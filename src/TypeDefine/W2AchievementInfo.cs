/*
 * Per-achievement progress: type, current count and received count, written and read in that exact
 * order so the stream stays aligned.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2AchievementInfo
	{
		public int m_achievementType;
		public int m_currentCount;
		public int m_receivedCount;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_achievementType);
			ar.Write(m_currentCount);
			ar.Write(m_receivedCount);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_achievementType);
			reader.Read(out m_currentCount);
			reader.Read(out m_receivedCount);
			return;
		}	
	}
}
