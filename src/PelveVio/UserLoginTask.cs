/*
 * Runs one login exchange over the host connection. Start sends a login request with the room id,
 * this task's Id, the account id and the one-time key. Execute waits for the matching reply,
 * passes it to the host network object and reports the task done.
 */
using UnityEngine;

namespace PelveVio
{
	public class UserLoginTask : TransactionTask
	{
		public UserLoginTask(ulong accountID, int otpKey, uint hostRoomId) : base(10000) {
			m_accountID = accountID;
			m_otpKey = otpKey;
			m_hostRoomId = hostRoomId;
		}
		
		public override void Start()
		{
			// Nothing is sent while the host connection has not finished initializing; Start just
			// returns.
			if(!KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete) { return; }
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USER_LOGIN(m_hostRoomId, Id, m_accountID, m_otpKey));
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
				case HS_C_Packet.PKT_HS2C_USER_LOGIN.protocol:
					HS_C_Packet.PKT_HS2C_USER_LOGIN hS0005 = new HS_C_Packet.PKT_HS2C_USER_LOGIN(ref reader);
					return HANDLE_HS2C_USER_LOGIN(ref hS0005);
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_USER_LOGIN(ref HS_C_Packet.PKT_HS2C_USER_LOGIN pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_USER_LOGIN( ref pkt );
			return ETransactionResult.ER_Done;
		}
		
		private ulong m_accountID;
		private int m_otpKey;
		private uint m_hostRoomId;
	}

}
