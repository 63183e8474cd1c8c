/*
 * An empty packet: it has no fields, and Serialize writes nothing.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_GET_ACHIEVEMENT_INFOS_END
	{
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS_END()
		{
		}
		
		public void Serialize( ref PacketWriter ar )
		{
		}
	};
}
