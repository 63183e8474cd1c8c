/*
 * Event list request that carries only a task id. It reports an encryption flag of 1 and a
 * 2048-byte buffer size. RPC writes two UInt16 header values, service 0 and then the protocol,
 * before the body.
 */
namespace HS_C_Packet
{
	public struct SND_C2HS_GET_EVENT_LIST : PelveVio.ISND
	{
		public PKT_C2HS_GET_EVENT_LIST		m_pkt;
		
        public SND_C2HS_GET_EVENT_LIST( System.UInt32 taskId )
		{
			m_pkt = new PKT_C2HS_GET_EVENT_LIST ( ref taskId );
		}
		
		#region ISND Members

		public byte		IsEncrypt()
		{
			return 1;
		}

		public int		GetBufferSize()
		{
			return 2048;
		}
		
		public void		RPC(ref PelveVio.PacketWriter ar)
		{
			System.UInt16 service = 0;
			ar.Write( service );
			System.UInt16 protocol = (System.UInt16)HS_C_Constants.eProtocol.PRT_C2HS_GET_EVENT_LIST;
			ar.Write( protocol );

			m_pkt.Serialize( ref ar );
		}

		#endregion		
	}
}
