/*
 * Handles the version-check and cipher-key replies from the host. Start performs only the init
 * check and sends no packet in either case. Execute parses CHECK_VERSION and CIPHER_KEY packets
 * and hands each one to the host network handler of the same name.
 */
using System;
using PelveVio;

namespace PelveVio
{
	public class CheckVersionTask : TransactionTask
	{
		private string m_clientVersion;
		private byte m_OSType;
		private int m_packetVersion;
		
		public CheckVersionTask ( string clientVersion, byte OSType, int packetVersion ) : base ( 10000 )
		{
			m_clientVersion = clientVersion;
			m_OSType		= OSType;
			m_packetVersion = packetVersion;
		}

		public override void Start()
		{
			if ( KMonoSingletonGeneratable< KNetwork >.Instance.m_hostNet.m_isInitComplete == false )
				return;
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
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_CHECK_VERSION )
			{
				HS_C_Packet.PKT_HS2C_CHECK_VERSION pkt = new HS_C_Packet.PKT_HS2C_CHECK_VERSION ( ref reader );
				return HANDLE_HS2C_CHECK_VERSION ( ref pkt );
			}
			if( protocol == (UInt16)HS_C_Constants.eProtocol.PRT_HS2C_CIPHER_KEY )
			{
				HS_C_Packet.PKT_HS2C_CIPHER_KEY pkt = new HS_C_Packet.PKT_HS2C_CIPHER_KEY ( ref reader );
				return HANDLE_HS2C_CIPHER_KEY ( ref pkt );
			}
			return ETransactionResult.ER_Progress;
		}
		#endregion

        #region service method

		/// <summary>
		/// The version reply returns ER_Progress, so the task stays open after it has been handled.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_CHECK_VERSION( ref HS_C_Packet.PKT_HS2C_CHECK_VERSION pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CHECK_VERSION ( ref pkt );
			
			return ETransactionResult.ER_Progress;
		}

		/// <summary>
		/// Only the cipher key reply returns ER_Done, so the task finishes once a key packet has
		/// been passed to RPC_HS2C_CIPHER_KEY, whether or not a version reply came first.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_CIPHER_KEY( ref HS_C_Packet.PKT_HS2C_CIPHER_KEY pkt )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_CIPHER_KEY ( ref pkt );
			
			return ETransactionResult.ER_Done;
		}
		
		#endregion
	}
}
