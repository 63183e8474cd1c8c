/*
 * Answers an equip request with a result byte, the equipped item and a storage item. After the
 * result, each nested object writes its own bytes, equip item before storage item. The reader
 * constructor fills the two instances made by this() in that same order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_EQUIP_ITEM
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public TypeDefine.W2EquipItem m_equipItem;
		public TypeDefine.W2Item m_storageItem;
		
		public PKT_HS2C_EQUIP_ITEM()
		{
			m_equipItem = new TypeDefine.W2EquipItem();
			m_storageItem = new TypeDefine.W2Item();
		}
		
		public PKT_HS2C_EQUIP_ITEM(ref byte result, ref TypeDefine.W2EquipItem equipItem, ref TypeDefine.W2Item storageItem)
		{
			m_result = result;
			m_equipItem = equipItem;
			m_storageItem = storageItem;
		}
		
		public PKT_HS2C_EQUIP_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			m_equipItem.UnSerialize( ref reader );
			m_storageItem.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			m_equipItem.Serialize( ref ar );
			m_storageItem.Serialize( ref ar );
		}
	};
}
