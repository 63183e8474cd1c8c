/*
 * Sends SND_C2HS_END_AD with the task Id and a shop index once host networking has finished init.
 * Execute handles two replies, a stack storage item list and the END_AD result, and passes each to
 * the host network handler of the same name.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class EndADTask : TransactionTask
	{
		private int m_shopIndex;
		
		public EndADTask(int shopIndex) : base( 10000 )
		{
			m_shopIndex = shopIndex;
		}

		public override void Start()
		{
			if ( KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.m_isInitComplete == false )
				return;

			KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.Send ( new HS_C_Packet.SND_C2HS_END_AD( Id, m_shopIndex ) );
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
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_STORAGE_STACK_ITEMS )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS ( ref reader );
				return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS ( ref pkt );
			}
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_END_AD )
			{
				HS_C_Packet.PKT_HS2C_END_AD pkt = new HS_C_Packet.PKT_HS2C_END_AD ( ref reader );
				return HANDLE_HS2C_END_AD ( ref pkt );
			}
			// Other protocols keep the task open.
			return ETransactionResult.ER_Progress;
		}
		#endregion

        #region service method

		/// <summary>
		/// The storage list returns ER_Progress, so it can refresh stack items while the task still
		/// waits for END_AD.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS( ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS ( ref pkt );
			
			return ETransactionResult.ER_Progress;
		}

		/// <summary>
		/// END_AD returns ER_Done and closes the task after its RPC has run.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_END_AD( ref HS_C_Packet.PKT_HS2C_END_AD pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_END_AD ( ref pkt );
			
			return ETransactionResult.ER_Done;
		}
		
		#endregion
	}
}
