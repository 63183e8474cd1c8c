/*
 * Extends the item table row with accessory values. The base fields are streamed first, then the
 * resist value and the two variation bounds, so both methods must call the base at the same point.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2AccessoryData : W2ItemData
	{
		public float m_allResist;
		public int m_PvariationMin;
		public int m_PvariationMax;

		public override void Serialize(ref PelveVio.PacketWriter ar)
		{
			base.Serialize(ref ar);
			ar.Write(m_allResist);
			ar.Write(m_PvariationMin);
			ar.Write(m_PvariationMax);
			return;
		}
		public override void UnSerialize(ref PelveVio.PacketReader reader)
		{
			base.UnSerialize(ref reader);
			reader.Read(out m_allResist);
			reader.Read(out m_PvariationMin);
			reader.Read(out m_PvariationMax);
			return;
		}	
	}
}
