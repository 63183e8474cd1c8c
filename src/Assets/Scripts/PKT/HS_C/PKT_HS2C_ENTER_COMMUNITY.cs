/*
 * Reply to entering a community: a result byte, then the community name.
 */
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_HS2C_ENTER_COMMUNITY
	{
		public enum Result : byte
		{
			SUCCESS = 0,
			CHANNEL_FULL = 2,
		}
		
		/// <summary>
		/// Compared against Result: 0 is success and 2 a full channel.
		/// </summary>
		public byte m_result;
		public string m_communityName;
		
		public PKT_HS2C_ENTER_COMMUNITY()
		{
		}
		
		public PKT_HS2C_ENTER_COMMUNITY( ref PacketReader reader ) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_communityName);
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_result);
			ar.Write(m_communityName);
		}
	};
}
