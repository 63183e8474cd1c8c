/*
 * Holds an account record and copies it to and from a packet stream. Both methods handle the
 * fields one after another in the same fixed order, so they must stay in step.
 */
using UnityEngine;
using PelveVio;

namespace TypeDefine
{
	public class AccountInfo
	{
		public ulong m_accountId;
		public string m_name;
		public int m_dbid;
		public int m_cash;
		public int m_gold;
		public int m_storageCount;
		public int m_vPoint;
		public string m_lastChatChannel;
		public short m_reserved1;
		public short m_reserved2;

		/// <summary>
		/// Changing the order here without the same change in UnSerialize misaligns the reads; for
		/// example, swapping m_cash and m_gold here alone makes the reader put gold into m_cash.
		/// </summary>
		public virtual void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_accountId);
			ar.Write(m_name);
			ar.Write(m_dbid);
			ar.Write(m_cash);
			ar.Write(m_gold);
			ar.Write(m_storageCount);
			ar.Write(m_vPoint);
			ar.Write(m_lastChatChannel);
			ar.Write(m_reserved1);
			ar.Write(m_reserved2);
			return;
		}
		public virtual void UnSerialize(ref PelveVio.PacketReader reader)
		{
			reader.Read(out m_accountId);
			reader.Read(out m_name);
			reader.Read(out m_dbid);
			reader.Read(out m_cash);
			reader.Read(out m_gold);
			reader.Read(out m_storageCount);
			reader.Read(out m_vPoint);
			reader.Read(out m_lastChatChannel);
			reader.Read(out m_reserved1);
			reader.Read(out m_reserved2);
			return;
		}	
	}
}
