/*
 * Enters a challenge tower floor. Start sends SND_C2HS_ENTER_TOWER with the task Id and floor id.
 * The ENTER_TOWER reply is forwarded to the host network handler and ends the task with ER_Done.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class EnterChallengeTowerTask : TransactionTask
	{
		private ushort m_floorId;
		
		public EnterChallengeTowerTask( ushort floorId )
			: base( 10000 )
		{
			m_floorId = floorId;
		}
		
		public override void Start()
		{
			// Unlike the other tasks here, Start does not check m_isInitComplete, so the request
			// is sent whatever the init state.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENTER_TOWER( Id, m_floorId) );
		}
		
		public override void Success()
		{
		}
		
		public override void Error()
		{
		}
		
		#region ITransaction Members
		
		public override ETransactionResult Execute( UInt16 protocol, ref PacketReader reader )
		{
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_ENTER_TOWER )
			{
				HS_C_Packet.PKT_HS2C_ENTER_TOWER pkt = new HS_C_Packet.PKT_HS2C_ENTER_TOWER( ref reader );
				return HANDLE_HS2C_ENTER_TOWER( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		#endregion
		
		#region service method
		
		public ETransactionResult HANDLE_HS2C_ENTER_TOWER( ref HS_C_Packet.PKT_HS2C_ENTER_TOWER pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_TOWER( ref pkt );
			
			return ETransactionResult.ER_Done;
		}
		
		#endregion
	}
}
