/*
 * Reports a finished floor to the host. The constructor stores the floor id, the exp and gold
 * gained, the drop item list and the kill info. Start sends all of them in one SND_C2HS_END_FLOOR
 * request once host networking has finished init. Execute then applies money, travel bag and drop
 * count updates, each returning ER_Progress, until the END_FLOOR reply returns ER_Done.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace PelveVio
{
	public class EndFloorTask : TransactionTask
	{
		private ushort m_floorId;
		private int m_getExp;
		private int m_getGold;
		/// <summary>
		/// Field initializers run before the constructor body, so these new instances are replaced
		/// by the constructor's arguments.
		/// </summary>
		private List<TypeDefine.W2SimpleItem> m_items = new List<TypeDefine.W2SimpleItem>();
		private TypeDefine.MonsterKillInfo m_killInfo = new TypeDefine.MonsterKillInfo();
		
		public EndFloorTask(ushort floorId, int getExp, int getGold, ref List<TypeDefine.W2SimpleItem> dropItems, TypeDefine.MonsterKillInfo kilInfo ) : base( 10000 )
		{
			m_floorId	= floorId;
			m_getExp 	= getExp;
			m_getGold 	= getGold;
			// The list reference is stored, not copied, so any change the caller makes to the list
			// before Start runs is sent with the request.
			m_items 	= dropItems;
			m_killInfo	= kilInfo;
		}

		public override void Start()
		{
			if ( KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.m_isInitComplete == false )
				return;

			// The arguments go in the order Id, floor, exp, gold, kill info, then items, which
			// differs from the constructor's parameter order.
			KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.Send ( new HS_C_Packet.SND_C2HS_END_FLOOR ( Id, m_floorId, m_getExp, m_getGold, m_killInfo, m_items ) );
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
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_CURRENT_MONEY )
			{
				HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt = new HS_C_Packet.PKT_HS2C_CURRENT_MONEY ( ref reader );
				return HANDLE_HS2C_CURRENT_MONEY ( ref pkt );
			}
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_GET_MY_TRAVELBAG_ITEMS )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_TRAVELBAG_ITEMS pkt = new HS_C_Packet.PKT_HS2C_GET_MY_TRAVELBAG_ITEMS ( ref reader );
				return HANDLE_HS2C_GET_MY_TRAVELBAG_ITEMS ( ref pkt );
			}
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_END_FLOOR )
			{
				HS_C_Packet.PKT_HS2C_END_FLOOR pkt = new HS_C_Packet.PKT_HS2C_END_FLOOR ( ref reader );
				return HANDLE_HS2C_END_FLOOR ( ref pkt );
			}
			// Drop item count is tested last, but each branch matches a different protocol, so the
			// order of the checks does not change the result.
			if ( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_DROP_ITEM_COUNT )
			{
				HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT pkt = new HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT ( ref reader );
				return HANDLE_HS2C_DROP_ITEM_COUNT ( ref pkt );
			}			

			return ETransactionResult.ER_Progress;
		}
		#endregion

        #region service method

		public ETransactionResult HANDLE_HS2C_CURRENT_MONEY( ref HS_C_Packet.PKT_HS2C_CURRENT_MONEY pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CURRENT_MONEY ( ref pkt );
			
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_GET_MY_TRAVELBAG_ITEMS( ref HS_C_Packet.PKT_HS2C_GET_MY_TRAVELBAG_ITEMS pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_TRAVELBAG_ITEMS ( ref pkt );
			
			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// END_FLOOR is the only reply that ends this task.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_END_FLOOR( ref HS_C_Packet.PKT_HS2C_END_FLOOR pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_END_FLOOR ( ref pkt );
			
			return ETransactionResult.ER_Done;
		}		

		public ETransactionResult HANDLE_HS2C_DROP_ITEM_COUNT ( ref HS_C_Packet.PKT_HS2C_DROP_ITEM_COUNT pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_DROP_ITEM_COUNT( ref pkt );
			
			return ETransactionResult.ER_Progress;
		}
		#endregion
	}
}
