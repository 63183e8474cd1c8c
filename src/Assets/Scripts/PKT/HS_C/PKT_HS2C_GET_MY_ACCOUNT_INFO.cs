/*
 * Carries one AccountInfo, allocated by the default constructor and filled in place by its own
 * UnSerialize when read.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_MY_ACCOUNT_INFO
	{
		public TypeDefine.AccountInfo m_accountInfo;
		
		public PKT_HS2C_GET_MY_ACCOUNT_INFO()
		{
			m_accountInfo = new TypeDefine.AccountInfo();
		}
		
		public PKT_HS2C_GET_MY_ACCOUNT_INFO( ref PacketReader reader ) : this()
		{
			m_accountInfo.UnSerialize( ref reader );
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			m_accountInfo.Serialize( ref ar );
		}
	};
}
