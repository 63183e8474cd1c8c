using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Carries no data: the reader constructor reads nothing and Serialize writes nothing.
	/// </summary>
	public class PKT_HS2C_GET_MY_MAIL_LIST_END
	{
		public PKT_HS2C_GET_MY_MAIL_LIST_END()
		{
		}
		
		public PKT_HS2C_GET_MY_MAIL_LIST_END( ref PacketReader reader ) : this()
		{
		}
		
		public void Serialize( ref PacketWriter ar )
		{
		}
	};
}
