/*
 * A full item: the simple item base, five int attributes, then a length-prefixed list of options.
 * Serialize writes a ushort count followed by each option, and UnSerialize reads that count and
 * builds that many options.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveVio;

namespace TypeDefine
{
	public class W2Item
	{
		public W2SimpleItem m_itemBase = new W2SimpleItem();
		public int m_itemPerformance;
		public int m_itemPerformance2;
		public int m_itemOrigen;
		public int m_itemLevel;
		public int m_isIdentifyed;
		public List<ItemOption> m_options = new List<ItemOption>();

		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			m_itemBase.Serialize(ref ar);
			ar.Write(m_itemPerformance);
			ar.Write(m_itemPerformance2);
			ar.Write(m_itemOrigen);
			ar.Write(m_itemLevel);
			ar.Write(m_isIdentifyed);
			{
				// The count is cast to ushort, so a list of 65537 options would be written as
				// count 1 followed by a single option.
				ushort m_optionsLen = (ushort)(m_options.Count);
				ar.Write(m_optionsLen);
				for(ushort i = 0; i < m_optionsLen; i++)
				{
					ItemOption option = m_options[i];
					option.Serialize(ref ar);
				}
			}
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			m_itemBase.UnSerialize(ref reader);
			reader.Read(out m_itemPerformance);
			reader.Read(out m_itemPerformance2);
			reader.Read(out m_itemOrigen);
			reader.Read(out m_itemLevel);
			reader.Read(out m_isIdentifyed);
			// A fresh list replaces any previous options; a count of zero leaves it empty.
			m_options = new List<ItemOption>();
			{
				ushort m_optionsLen = 0;
				reader.Read(out m_optionsLen);
				for(ushort i = 0; i < m_optionsLen; i++)
				{
					ItemOption option = new ItemOption();
					option.UnSerialize(ref reader);
					m_options.Add(option);
				}
			}
			return;
		}	
	}
}
