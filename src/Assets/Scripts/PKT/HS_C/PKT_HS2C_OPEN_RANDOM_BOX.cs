/*
 * Answers a random box opening with a result byte, the box id and the created item. The item
 * follows the two scalars and handles its own bytes. The reader constructor fills the instance
 * that this() made.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_OPEN_RANDOM_BOX
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public ulong m_boxId;
		public TypeDefine.W2SimpleItem m_createdItem;
		
		public PKT_HS2C_OPEN_RANDOM_BOX()
		{
			m_createdItem = new TypeDefine.W2SimpleItem();
		}
		
		public PKT_HS2C_OPEN_RANDOM_BOX(ref byte result, ref ulong boxId, ref TypeDefine.W2SimpleItem createdItem)
		{
			m_result = result;
			m_boxId = boxId;
			m_createdItem = createdItem;
		}
		
		public PKT_HS2C_OPEN_RANDOM_BOX( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_boxId);
			m_createdItem.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_boxId);
			m_createdItem.Serialize( ref ar );
		}
	};
}
