/*
 * Maps a floor id to an experience value; the int floor is streamed before the long experience.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2EnemyExpData
	{
		public int m_floorID;
		public long m_exp;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_floorID);
			ar.Write(m_exp);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_floorID);
			reader.Read(out m_exp);
			return;
		}	
	}
}
