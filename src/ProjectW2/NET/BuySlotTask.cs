/*
 * Buys an inventory slot. Start sends SND_C2HS_BUY_SHOP_SLOT with the task Id and the stored index
 * once host networking has finished init. The single BUY_SHOP_SLOT reply is forwarded to the host
 * network handler and ends the task.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class BuySlotTask : TransactionTask
	{
		/// <summary>
		/// Filled from the constructor's shopIndex argument and sent unchanged as the request's
		/// second argument.
		/// </summary>
		private int m_shopInventoryIndex;

		public BuySlotTask( int shopIndex ) : base( 10000 )
		{
			m_shopInventoryIndex = shopIndex;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;

			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_BUY_SHOP_SLOT( Id, m_shopInventoryIndex ) );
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
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_BUY_SHOP_SLOT )
			{
				HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT pkt = new HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT( ref reader );
				return HANDLE_HS2C_BUY_SHOP_SLOT( ref pkt );
			}
			// Other protocols return ER_Progress.
			return ETransactionResult.ER_Progress;
		}
		#endregion

		#region service method

		public ETransactionResult HANDLE_HS2C_BUY_SHOP_SLOT( ref HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_BUY_SHOP_SLOT( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
