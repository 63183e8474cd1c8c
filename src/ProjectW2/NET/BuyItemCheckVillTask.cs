/*
 * Sends a bill check built from a shop index, a purchase data string and a signature string, then
 * waits for the host's CHECK_BILL reply. Nothing is sent if host networking has not finished init.
 * The reply goes to RPC_HS2C_CHECK_BILL and ends the task with ER_Done; other protocols return
 * ER_Progress.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class BuyItemCheckVillTask : TransactionTask
	{
		private int m_shopIndex;
		private string m_purchaseData;
		private string m_signature;

		public BuyItemCheckVillTask( int shopIndex, string purchaseData, string signature ) : base( 10000 )
		{
			m_shopIndex = shopIndex;
			m_purchaseData = purchaseData;
			m_signature = signature;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;

			// Unlike BuyItemCheckBillDEVTask, this task sends SND_C2HS_CHECK_BILL, yet both tasks
			// accept the same reply protocol.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL( Id, m_shopIndex, m_purchaseData, m_signature ) );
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
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_CHECK_BILL )
			{
				HS_C_Packet.PKT_HS2C_CHECK_BILL pkt = new HS_C_Packet.PKT_HS2C_CHECK_BILL( ref reader );
				return HANDLE_HS2C_CHECK_BILL( ref pkt );
			}

			return ETransactionResult.ER_Progress;
		}
		#endregion

		#region service method

		public ETransactionResult HANDLE_HS2C_CHECK_BILL( ref HS_C_Packet.PKT_HS2C_CHECK_BILL pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CHECK_BILL( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
