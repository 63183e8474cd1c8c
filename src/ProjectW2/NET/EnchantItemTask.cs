/*
 * Enchants a slot. Start sends SND_C2HS_ENCHANT_SLOT once host networking has finished init, and
 * Execute applies the host's replies until the enchant result arrives. Four reply protocols are
 * recognized: the current money, the non-stack storage item list, the stack storage item list and
 * the enchant result. Each is parsed from the reader and passed to the host network handler of the
 * same name.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class EnchantItemTask : TransactionTask
	{
		/// <summary>
		/// Stored by the constructor along with m_priceType, but the request built in Start takes
		/// only the task Id and m_slotType.
		/// </summary>
		private ulong m_itemId;
		private byte m_priceType;
		private ushort m_slotType;
				
		public EnchantItemTask( ulong itemId, byte priceType, ushort slotType ) : base( 10000 )
		{
			m_itemId		= itemId;
			m_priceType = priceType;
			m_slotType = slotType;
		}

		public override void Start()
		{
			if( KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false )
				return ;			
			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENCHANT_SLOT( Id, m_slotType ) );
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
			// Money and storage updates return ER_Progress, so any number of them can be applied
			// before the result without ending the task.
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_CURRENT_MONEY )
			{
				HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY( ref reader );
				return HANDLE_HS2C_CURRENT_MONEY( ref pkt );
			}
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS( ref reader );
				return HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS( ref pkt );
			}
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_STORAGE_STACK_ITEMS )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS( ref reader );
				return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS( ref pkt );
			}
			// ENCHANT_SLOT is the only reply here that returns ER_Done.
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_ENCHANT_SLOT )
			{
				HS_C_Packet.PKT_HS2C_ENCHANT_SLOT pkt = new HS_C_Packet.PKT_HS2C_ENCHANT_SLOT( ref reader );
				return HANDLE_HS2C_ENCHANT_SLOT( ref pkt );
			}

			// Any other protocol is left alone, and the task keeps waiting.
			return ETransactionResult.ER_Progress;
		}
		#endregion

		#region service method

		public ETransactionResult HANDLE_HS2C_CURRENT_MONEY( ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS( ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS( ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS( ref pkt );

			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// The RPC runs before ER_Done is returned, so the host network applies the enchant result
		/// before the task finishes.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_ENCHANT_SLOT( ref HS_C_Packet.PKT_HS2C_ENCHANT_SLOT pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENCHANT_SLOT( ref pkt );

			return ETransactionResult.ER_Done;
		}

		#endregion
	}
}
