/*
 * Answers a use-item request with a result byte and the used item. The result is written first,
 * then the item serializes itself. The reader constructor fills the instance that this() created.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_USE_ITEM
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public TypeDefine.W2SimpleItem m_usedObject;
		
		public PKT_HS2C_USE_ITEM()
		{
			m_usedObject = new TypeDefine.W2SimpleItem();
		}
		
		public PKT_HS2C_USE_ITEM(ref byte result, ref TypeDefine.W2SimpleItem usedObject)
		{
			m_result = result;
			m_usedObject = usedObject;
		}
		
		public PKT_HS2C_USE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			m_usedObject.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			m_usedObject.Serialize( ref ar );
		}
	};
}
