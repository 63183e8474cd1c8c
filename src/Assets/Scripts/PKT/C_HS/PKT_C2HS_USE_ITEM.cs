/*
 * Asks to use an item, giving the 64-bit item id, a uint item index and an int use count. There is
 * no task id, and the three fields go out and come in that order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_USE_ITEM
	{
		public ulong m_itemId;
		public uint m_itemIndex;
		public int m_useCount;
		
		public PKT_C2HS_USE_ITEM()
		{
		}
		
		public PKT_C2HS_USE_ITEM(ref ulong itemId, ref uint itemIndex, ref int useCount)
		{
			m_itemId = itemId;
			m_itemIndex = itemIndex;
			m_useCount = useCount;
		}
		
		public PKT_C2HS_USE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_itemId);
			reader.Read(out m_itemIndex);
			reader.Read(out m_useCount);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_itemId);
			ar.Write(m_itemIndex);
			ar.Write(m_useCount);
		}
	};
}
