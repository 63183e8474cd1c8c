/*
 * A consumable row: the base item fields followed by one int, streamed in that order by both
 * methods.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class W2ConsumableData : W2ItemData
	{
		public int m_ImmediateUse;

		public override void Serialize(ref PelveVio.PacketWriter ar)
		{
			base.Serialize(ref ar);
			ar.Write(m_ImmediateUse);
			return;
		}
		public override void UnSerialize(ref PelveVio.PacketReader reader)
		{
			base.UnSerialize(ref reader);
			reader.Read(out m_ImmediateUse);
			return;
		}	
	}
}
