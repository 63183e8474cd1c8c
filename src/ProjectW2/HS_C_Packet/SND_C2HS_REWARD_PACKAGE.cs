/*
 * Package reward request carrying a task id, a 64-bit package ID, a package index and a reward
 * index, in that order. The encryption flag of 1 and the buffer size of 2048 are fixed. RPC writes
 * service 0, then the protocol, then the body.
 */
namespace HS_C_Packet
{
	public struct SND_C2HS_REWARD_PACKAGE : PelveVio.ISND
	{
		public PKT_C2HS_REWARD_PACKAGE		m_pkt;
		
        public SND_C2HS_REWARD_PACKAGE
		( 
			System.UInt32 taskId
			, System.UInt64 packageId
			, System.Int32 packageIndex
			, System.Int32 rewardIndex
		)
		{
			m_pkt = new PKT_C2HS_REWARD_PACKAGE
			( 
				ref taskId
				, ref packageId
				, ref packageIndex
				, ref rewardIndex
			);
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
			System.UInt16 protocol = (System.UInt16)HS_C_Constants.eProtocol.PRT_C2HS_REWARD_PACKAGE;
			ar.Write( protocol );

			m_pkt.Serialize( ref ar );
		}

		#endregion		
	}
}
