using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Empty body: the reader constructor reads nothing and Serialize writes nothing.
	/// </summary>
	public class PKT_HS2C_GET_MY_ITEM_INFO
	{
		public PKT_HS2C_GET_MY_ITEM_INFO()
		{
		}
		
		public PKT_HS2C_GET_MY_ITEM_INFO( ref PacketReader reader ) : this()
		{
		}
		
		public void Serialize( ref PacketWriter ar )
		{
		}
	};
}
