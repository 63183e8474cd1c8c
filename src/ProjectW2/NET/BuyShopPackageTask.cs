/*
 * Buys a shop package. Start sends SND_C2HS_BUY_SHOP_PACKAGE_ITEM with the task Id and shop index,
 * but only once host networking has finished init. Execute accepts two replies, a package status
 * update and the package buy result, and passes each to the matching host network RPC handler.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class BuyShopPackageTask : TransactionTask
	{
		private int m_shopIndex;

		public BuyShopPackageTask( int shopIndex ) : base( 10000 )
		{
			m_shopIndex = shopIndex;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;

			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_BUY_SHOP_PACKAGE_ITEM( Id, m_shopIndex ) );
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
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_PACKAGE_STATUS_INFO )
			{
				HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO( ref reader );
				return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt );
			}
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_BUY_SHOP_PACKAGE_ITEM )
			{
				HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM( ref reader );
				return HANDLE_HS2C_BUY_SHOP_PACKAGE_ITEM( ref pkt );
			}
			// Unmatched protocols keep the task open.
			return ETransactionResult.ER_Progress;
		}
		#endregion

		#region service method

		/// <summary>
		/// The status reply returns ER_Progress, so a status update can be applied while the task
		/// still waits for the buy result.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// Only this reply ends the task with ER_Done.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_BUY_SHOP_PACKAGE_ITEM( ref HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_PACKAGE_ITEM( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
