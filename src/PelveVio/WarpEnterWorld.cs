/*
 * Runs one warp request over the host connection. Start sends this task's Id and the floor id.
 * Execute decodes the matching reply, passes it to the host network object and reports the task
 * done.
 */
using UnityEngine;

namespace PelveVio
{
	public class WarpEnterWorld : TransactionTask
	{
		public WarpEnterWorld(ushort areaId, ushort floorId) : base(10000) {
			m_areaId = areaId;
			m_floorId = floorId;
		}
		
		public override void Start()
		{
			if(!KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete) { return; }
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_WARP_ENTER_WORLD(Id, m_floorId));
		}
		
		public override void Success()
		{
			
		}
		
		public override void Error()
		{
			
		}
		
		
		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
		{
			switch(protocol)
			{
				// Only the warp reply protocol is decoded. Any other protocol leaves the reader
				// untouched and yields ER_Progress.
				case HS_C_Packet.PKT_HS2C_WARP_ENTER_WORLD.protocol:
					HS_C_Packet.PKT_HS2C_WARP_ENTER_WORLD hS0005 = new HS_C_Packet.PKT_HS2C_WARP_ENTER_WORLD(ref reader);
					return HANDLE_HS2C_WARP_ENTER_WORLD(ref hS0005);
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_WARP_ENTER_WORLD(ref HS_C_Packet.PKT_HS2C_WARP_ENTER_WORLD pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_WARP_ENTER_WORLD( ref pkt );
			return ETransactionResult.ER_Done;
		}
		
		private ushort m_areaId;
		private ushort m_floorId;
		private int m_getExp;
	}

}
