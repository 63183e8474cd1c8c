/*
 * Buys a shop item by sending the task Id and shop index, then consumes the host's replies until
 * the purchase result comes back. Start skips sending when host networking has not finished init.
 * Execute matches four reply protocols: three mail list updates and the buy result. Each reply is
 * parsed from the reader and forwarded to the host network handler of the same name.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class BuyShopItemTask : TransactionTask
	{
		private int m_shopIndex;

		public BuyShopItemTask( int shopIndex ) : base( 10000 )
		{
			m_shopIndex = shopIndex;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;

			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_BUY_SHOP_ITEM( Id, m_shopIndex ) );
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
			// The mail list, mail item list and mail mercenary list replies all return
			// ER_Progress, so they update client state without ending the task.
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_MAIL_LIST )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST( ref reader );
				return HANDLE_HS2C_GET_MY_MAIL_LIST( ref pkt );
			}
			
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_MAIL_ITEM_LIST )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST( ref reader );
				return HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST( ref pkt );
			}
			
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_MAIL_MERCENARY_LIST )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref reader );
				return HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref pkt );
			}
			
			// Only the BUY_SHOP_ITEM reply returns ER_Done, which makes it the reply that finishes
			// the transaction.
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_BUY_SHOP_ITEM )
			{
				HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM( ref reader );
				return HANDLE_HS2C_BUY_SHOP_ITEM( ref pkt );
			}

			// Any protocol not listed above is ignored here, and the task keeps waiting.
			return ETransactionResult.ER_Progress;
		}
		#endregion

		#region service method

		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_LIST( ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_LIST( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST( ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_ITEM_LIST( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// The RPC call runs before ER_Done is returned, so the buy result is applied before the
		/// task reports completion.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_BUY_SHOP_ITEM( ref HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_ITEM( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
