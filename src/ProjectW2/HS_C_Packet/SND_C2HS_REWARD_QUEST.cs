/*
 * Quest reward request carrying a task id and a quest index. RPC first writes the fixed header, a
 * zero UInt16 service and the PRT_C2HS_REWARD_QUEST code, and then lets the packet body serialize
 * itself.
 */
namespace HS_C_Packet
{
	public struct SND_C2HS_REWARD_QUEST : PelveVio.ISND
	{
		public PKT_C2HS_REWARD_QUEST		m_pkt;
		
        public SND_C2HS_REWARD_QUEST
		( 
			System.UInt32 taskId
			, System.Int32 questIndex
		)
		{
			m_pkt = new PKT_C2HS_REWARD_QUEST
			( 
				ref taskId
				, ref questIndex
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
			System.UInt16 protocol = (System.UInt16)HS_C_Constants.eProtocol.PRT_C2HS_REWARD_QUEST;
			ar.Write( protocol );

			m_pkt.Serialize( ref ar );
		}

		#endregion		
	}
}
