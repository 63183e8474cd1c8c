/*
 * Enters a community of a given type, with or without a name, and waits for the host's
 * ENTER_COMMUNITY reply. That reply is forwarded to the host network handler and ends the task.
 * Nothing is sent if host networking has not finished init.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class EnterCommunityTask : TransactionTask
	{
		private byte m_communityType;
		private string m_communityName;

		public EnterCommunityTask ( byte communityType, string communityName ) : base( 10000 )
		{
			m_communityType = communityType;
			m_communityName = communityName;
		}

		public override void Start()
		{
			if ( KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.m_isInitComplete == false )
				return;
			
			// An empty name selects SND_C2HS_ENTER_COMMUNITY_NEW_VI, which carries only the Id and
			// the type. Any other name is sent with SND_C2HS_ENTER_COMMUNITY.
			if(m_communityName.Equals(string.Empty))
				KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.Send ( new HS_C_Packet.SND_C2HS_ENTER_COMMUNITY_NEW_VI( Id, m_communityType ) );
			else
				KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.Send ( new HS_C_Packet.SND_C2HS_ENTER_COMMUNITY( Id, m_communityType, m_communityName) );
		}

		public override void Success()
		{
		}

		public override void Error()
		{
		}

		#region ITransaction Members

		public override ETransactionResult Execute ( UInt16 protocol, ref PacketReader reader )
		{
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_ENTER_COMMUNITY )
			{
				HS_C_Packet.PKT_HS2C_ENTER_COMMUNITY pkt = new HS_C_Packet.PKT_HS2C_ENTER_COMMUNITY ( ref reader );
				return HANDLE_HS2C_ENTER_COMMUNITY ( ref pkt );
			}
			// Other protocols keep the task waiting.
			return ETransactionResult.ER_Progress;
		}
		#endregion

        #region service method

		public ETransactionResult HANDLE_HS2C_ENTER_COMMUNITY( ref HS_C_Packet.PKT_HS2C_ENTER_COMMUNITY pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_COMMUNITY ( ref pkt );
			
			return ETransactionResult.ER_Done;
		}
		
		#endregion
	}
}
