/*
 * Holds no fields; the reader constructor consumes nothing from the reader.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_COMMUNITY_USER_COUNT
	{
		public PKT_HS2C_COMMUNITY_USER_COUNT()
		{
		}
		
		public PKT_HS2C_COMMUNITY_USER_COUNT( ref PacketReader reader ) : this()
		{
		}
	};
}
