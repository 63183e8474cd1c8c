/*
 * Answers an identify request with a result byte, the item id and the remaining scroll count,
 * written and read in that order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_IDENTIFY_ITEM
	{
		/// <summary>
		/// NOT_HAVE_SCROLL adds a third outcome beside success and unknown error; m_result holds
		/// these as raw byte values.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			NOT_HAVE_SCROLL = 2,
		}
		
		public byte m_result;
		public ulong m_itemId;
		public int m_scrollCount; //! 남은 아이템 감정주문서 숫자
		
		public PKT_HS2C_IDENTIFY_ITEM()
		{
		}
		
		public PKT_HS2C_IDENTIFY_ITEM(ref byte result, ref ulong itemId, ref int scrollCount)
		{
			m_result = result;
			m_itemId = itemId;
			m_scrollCount = scrollCount;
		}
		
		public PKT_HS2C_IDENTIFY_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_itemId);
			reader.Read(out m_scrollCount);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_itemId);
			ar.Write(m_scrollCount);
		}
	};
}
