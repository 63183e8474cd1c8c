/*
 * Ranking request carrying a task id and a rank type, both given by ref to the packet body.
 */
namespace HS_C_Packet
{
	public struct SND_C2HS_GET_RANKING : PelveVio.ISND
	{
		public PKT_C2HS_GET_RANKING		m_pkt;
		
        public SND_C2HS_GET_RANKING( System.UInt32 taskId, System.Int32 rankType )
		{
			m_pkt = new PKT_C2HS_GET_RANKING ( ref taskId, ref rankType );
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
		
		/// <summary>
		/// The two UInt16 header values are written before the body, with the service value first
		/// and the ranking protocol code second.
		/// </summary>
		public void		RPC(ref PelveVio.PacketWriter ar)
		{
			System.UInt16 service = 0;
			ar.Write( service );
			System.UInt16 protocol = (System.UInt16)HS_C_Constants.eProtocol.PRT_C2HS_GET_RANKING;
			ar.Write( protocol );

			m_pkt.Serialize( ref ar );
		}

		#endregion		
	}
}
