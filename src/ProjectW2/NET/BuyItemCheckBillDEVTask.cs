/*
 * Runs one bill-check exchange with the host using the DEV request form, which carries a shop
 * index, a transaction ID, a product ID and an order ID. Start sends the request only when the
 * host network reports init complete; otherwise it returns without sending. Execute waits for a
 * PRT_HS2C_CHECK_BILL reply, hands it to RPC_HS2C_CHECK_BILL and returns ER_Done. Every other
 * protocol returns ER_Progress and leaves the task waiting.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class BuyItemCheckBillDEVTask : TransactionTask
	{
		private int m_shopIndex;
		private ulong m_transactionID;
		private string m_productId;
						private string m_orderId;

		public BuyItemCheckBillDEVTask( int shopIndex, ulong transactionID, string productId, string orderId ) : base( 10000 )
		{
			m_transactionID = transactionID;
			m_shopIndex = shopIndex;
			m_productId = productId;
						m_orderId = orderId;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;

			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL_DEV( Id, m_shopIndex, m_transactionID, m_productId, m_orderId ) );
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
			// BuyItemCheckVillTask uses this same host network handler, so both purchase-check
			// tasks end in one place.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CHECK_BILL( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
