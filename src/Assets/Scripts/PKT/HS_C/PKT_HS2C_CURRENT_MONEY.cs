/*
 * Carries cash and gold as two ints, cash first. The reader constructor reads them in that same
 * order.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_CURRENT_MONEY
	{
		public int m_cash;
		public int m_gold;
		
		public PKT_HS2C_CURRENT_MONEY()
		{
		}
		
		public PKT_HS2C_CURRENT_MONEY(ref int cash, ref int gold)
		{
			m_cash = cash;
			m_gold = gold;
		}
		
		public PKT_HS2C_CURRENT_MONEY( ref PacketReader reader ) : this()
		{
			reader.Read(out m_cash);
			reader.Read(out m_gold);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_cash);
			ar.Write(m_gold);
		}
	};
}
