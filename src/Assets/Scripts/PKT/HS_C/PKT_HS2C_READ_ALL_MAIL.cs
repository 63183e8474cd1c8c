/*
 * No fields: reading and writing it touch no bytes of the packet body.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_READ_ALL_MAIL
	{
		public PKT_HS2C_READ_ALL_MAIL()
		{
		}
		
		public PKT_HS2C_READ_ALL_MAIL( ref PacketReader reader ) : this()
		{
		}
		
		public void Serialize( ref PacketWriter ar )
		{
		}
	};
}
