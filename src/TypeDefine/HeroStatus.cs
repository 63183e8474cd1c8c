/*
 * Four stat values streamed in a fixed order. HeroInfo and W2HeroGrowData embed this record and
 * call its methods inside their own streams.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class HeroStatus
	{
		public int m_str;
		public int m_vit;
		public int m_dex;
		public int m_int;

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_str);
			ar.Write(m_vit);
			ar.Write(m_dex);
			ar.Write(m_int);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_str);
			reader.Read(out m_vit);
			reader.Read(out m_dex);
			reader.Read(out m_int);
			return;
		}	
	}
}
