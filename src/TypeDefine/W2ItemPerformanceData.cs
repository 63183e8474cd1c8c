/*
 * Per-floor performance values for armor, accessory and weapon, streamed as four ints with the
 * floor id first, in both directions.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ItemPerformanceData
	{
		public int m_floorID;
		public int m_armor;
		public int m_accessary;
		public int m_weapon;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_floorID);
			ar.Write(m_armor);
			ar.Write(m_accessary);
			ar.Write(m_weapon);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_floorID);
			reader.Read(out m_armor);
			reader.Read(out m_accessary);
			reader.Read(out m_weapon);
			return;
		}	
	}
}
