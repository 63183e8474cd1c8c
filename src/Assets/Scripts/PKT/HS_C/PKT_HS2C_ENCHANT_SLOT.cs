/*
 * Returns a result byte and the enchant info for a slot. The result is written first, then the
 * slot info serializes itself. The reader constructor needs the instance made by this() before it
 * calls UnSerialize on it.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_ENCHANT_SLOT
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
		}
		
		public byte m_result;
		public TypeDefine.W2HeroEnchantInfo m_slotInfo;
		
		public PKT_HS2C_ENCHANT_SLOT()
		{
			m_slotInfo = new TypeDefine.W2HeroEnchantInfo();
		}
		
		public PKT_HS2C_ENCHANT_SLOT(ref byte result, ref TypeDefine.W2HeroEnchantInfo slotInfo)
		{
			m_result = result;
			m_slotInfo = slotInfo;
		}
		
		public PKT_HS2C_ENCHANT_SLOT( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			m_slotInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			m_slotInfo.Serialize( ref ar );
		}
	};
}
