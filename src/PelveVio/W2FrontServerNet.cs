/*
 * Runs the client's TCP session with the front server and handles its replies. Incoming messages
 * reach OnRecvMessage, which routes those tagged MT_TASK to the transaction task with the given id
 * and passes the rest to FR_C_Receiver, which calls back the RPC_ methods here. The cipher-key
 * reply installs the encrypt and decrypt modules and starts the enter-world task. The server-info
 * reply records the host address in KNetwork, and a successful enter-world reply drops this
 * connection and connects to the host. Each outgoing packet gets a sequence number counted from 1
 * since the last Initialize.
 */
using System;
using System.Linq;
using System.Threading;
using System.Net.Sockets;
using PelveVio;
using UnityEngine;
using SA.Common.Pattern;
using FR_C_Packet;
using HS_C_Packet;

namespace PelveVio
{
	public class W2FrontServerNet : TcpNetManager, FR_C_ReceiveHandle
	{
	    private FR_C_Receiver m_receiver = null;

	    private Arc4        m_encryptModule = null;
	    private Arc4        m_decryptModule = null;

	    /// <summary>
	    /// A volatile int bumped with Interlocked, so sends from different threads get distinct
	    /// numbers.
	    /// </summary>
	    protected volatile int m_sequenceNumber = 0;

        public W2FrontServerNet()
        {
    		m_receiver = new FR_C_Receiver( this );
		}

        public void RPC_FR2C_CHECK_VERSION( ref PKT_FR2C_CHECK_VERSION pkt )
        {
            PKT_FR2C_CHECK_VERSION.Result result = (PKT_FR2C_CHECK_VERSION.Result)(pkt.m_result);

            if(result != PKT_FR2C_CHECK_VERSION.Result.SUCCESS)
            {
            }
        }
        /// <summary>
        /// The key bytes arrive encrypted under the built-in special key chosen by
        /// m_specialkeyIndex. They are decrypted in place in tmpKey, which then seeds both session
        /// modules.
        /// </summary>
        public void RPC_FR2C_CIPHER_KEY( ref PKT_FR2C_CIPHER_KEY pkt )
        {
            byte[] encKey = Arc4SpecialKey.Get(pkt.m_specialkeyIndex);
            Arc4 tempModule = new Arc4( ref encKey, Arc4SpecialKey.size);

            byte[] tmpKey = pkt.m_cipherKey.ToArray();
            tempModule.Decrypt(ref tmpKey, ref tmpKey, 0, pkt.m_cipherKey.Count);

            // Separate instances let sending and receiving each advance their own keystream. Until
            // this runs, both module fields are null and packets pass through unencrypted.
            m_encryptModule = new Arc4( ref tmpKey, pkt.m_cipherKey.Count );
            m_decryptModule = new Arc4( ref tmpKey, pkt.m_cipherKey.Count );

            // Started only after both modules exist, so anything sent from here on goes through
            // EncryptPacket with a key set.
            EnterW2WorldTask task = new EnterW2WorldTask(
                (byte)WORLD_TYPE.Game,
                KMonoSingletonGeneratable<KConfig>.Instance.m_PID,
                SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount,
                SystemInfo.deviceUniqueIdentifier
                );

            task.Start();
        }

        public void RPC_FR2C_SESSION_KICKED( ref PKT_FR2C_SESSION_KICKED pkt )
        {
            // Each message box's OK callback quits the app, except LOW_VERSION, whose callback
            // starts the app update.
            switch((PKT_FR2C_SESSION_KICKED.Result)pkt.m_kickCode)
            {
            case PKT_FR2C_SESSION_KICKED.Result.SERVER_FULL:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                    eMASSEGE_TYPE.OK, 
                    "알  림",
                    KString.Format("대단히 죄송합니다 현재 사용할수 있는 서버가 없습니다"), 
                    delegate(GameObject sender){ KMonoSingleton<KApp>.Instance.Quit(); }, 
                    null, false);
                break;
            case PKT_FR2C_SESSION_KICKED.Result.CHECKING_SERVER:
                break;
            case PKT_FR2C_SESSION_KICKED.Result.NO_MORE_CREATE_ACCOUNT:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                    eMASSEGE_TYPE.OK, 
                    "알  림",
                    KString.Format("대단히 죄송합니다. 현재 서버 사용자가 폭주하여 증설을 준비중입니다."), 
                    delegate(GameObject sender){ KMonoSingleton<KApp>.Instance.Quit(); }, 
                    null, false);
                break;
            case PKT_FR2C_SESSION_KICKED.Result.BLOCKED_PLAYER:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                    eMASSEGE_TYPE.OK, 
                    "알  림",
                    KString.Format("특정 이유로 인한 계정이 블럭된 상태 입니다."), 
                    delegate(GameObject sender){ KMonoSingleton<KApp>.Instance.Quit(); }, 
                    null, false);
                break;
            case PKT_FR2C_SESSION_KICKED.Result.LOW_VERSION:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                    eMASSEGE_TYPE.OK, 
                    "알  림",
                    KString.Format("업데이트가 필요합니다."), 
                    delegate(GameObject sender){ KMonoSingleton<KApp>.Instance.AppUpdate(); },                    
                    null, false);
                break;
            }
        }
        
        /// <summary>
        /// Narrowing to ushort keeps the low 16 bits, so a port of 70000 would become 4464.
        /// </summary>
        public void RPC_FR2C_W2_SERVER_INFO( ref PKT_FR2C_W2_SERVER_INFO pkt )
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.hostServerIP = pkt.m_ip;
            KMonoSingletonGeneratable<KNetwork>.Instance.hostServerPort = (ushort)pkt.m_port;
            KMonoSingletonGeneratable<KNetwork>.Instance.otpKey = pkt.m_optKey;
            KMonoSingletonGeneratable<KNetwork>.Instance.accountId = pkt.m_accountID;
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostRoomId = pkt.m_hostRoomIndex;

            // For the QA and DEV_EXTERNAL build targets, the server-sent IP is replaced with a
            // fixed address. Other targets keep the value from the packet.
            if(KMonoSingletonGeneratable<KConfig>.Instance.m_targetServer == KConfig.eBUILD_TYPE.QA)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.hostServerIP = "203.0.113.10";
            }
            else if(KMonoSingletonGeneratable<KConfig>.Instance.m_targetServer == KConfig.eBUILD_TYPE.DEV_EXTERNAL)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.hostServerIP = "172.30.1.4";
            }
        }

        public void RPC_FR2C_ENTER_W2_WORLD( ref PKT_FR2C_ENTER_W2_WORLD pkt )
        {
            switch((PKT_FR2C_ENTER_W2_WORLD.Result)pkt.m_result)
            {
            // ConnectHost runs only after the front connection has been closed.
            case PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS:
                KMonoSingletonGeneratable<KNetwork>.Instance.DisconnectFrontServer();
                KMonoSingletonGeneratable<KNetwork>.Instance.ConnectHost();
                break;
            case PKT_FR2C_ENTER_W2_WORLD.Result.AUTH_FAIL:
                {
                    KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("RPC_FR2C_ENTER_W2_WORLD = AUTH_FAIL");
                    // The cast requires the current scene to be a KTitleScene. Any other scene
                    // type throws InvalidCastException.
                    KTitleScene tsc = (KTitleScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
                    tsc.SetNextSate(eTITLE_STATE.AUTHBYGUEST);
                }
                break;
            // UNKNOWN_ERROR, CHECKING_SERVER, YOU_BLOCKED, SERVER_FULL and any unlisted byte all
            // end the front connection without showing a message.
            default:
                KMonoSingletonGeneratable<KNetwork>.Instance.DisconnectFrontServer();
                break;
            }
        }

        public void RPC_FR2C_SERVER_STATUS( ref PKT_FR2C_SERVER_STATUS pkt )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                eMASSEGE_TYPE.OK, 
                "알  림",
                KString.Format(pkt.m_contens), 
                delegate(GameObject sender){ KMonoSingleton<KApp>.Instance.Quit(); }, 
                null, false);
        }

        /// <summary>
        /// Resets the counter before the base class connects, so a new session numbers its packets
        /// from 1 again.
        /// </summary>
        public override bool Initialize(string address, ushort port)
		{
			m_sequenceNumber = 0;

			return base.Initialize( address, port );
		}

        protected override void InitializePacket(ref PacketWriter ar)
        {
            // Increment returns the new value, so the first packet after Initialize carries 1. The
            // int is then reinterpreted as a uint.
            uint seqnum = (uint)Interlocked.Increment(ref m_sequenceNumber);
            ar.Write(seqnum);
        }
        protected override void FinalizePacket(ref PacketWriter ar)
        {

        }
        protected override void EncryptPacket( ref PacketWriter ar )
        {
            if(m_encryptModule == null)
                return;

            // The header stays in plain text. Encryption covers only the bytes after it, starting
            // from the buffer's own Offset.
            int offset = NetHeader.GetSizeOf();
            m_encryptModule.Encrypt( ref ar.GetBuffer.m_buffer, ref ar.GetBuffer.m_buffer, ar.GetBuffer.Offset + offset , ar.GetBuffer.m_length - offset);
        }
        protected override void DecryptPacket( byte[] buffer, int size )
        {
            if(m_decryptModule == null)
                return;

            // Here the buffer is treated as starting at index 0, so only the header size is
            // skipped. A null module leaves the data as received.
            int offset = NetHeader.GetSizeOf();
            m_decryptModule.Decrypt( ref buffer, ref buffer, offset, size - offset );            
        }
        protected override bool OnRecvMessage( byte[] buffer, int size )
        {
            // The reader starts right after the header, the same region DecryptPacket processes.
            PacketReader reader = new PacketReader( ref buffer, NetHeader.GetSizeOf(), size );

            UInt16 msgtype = 0;

            reader.Read( out msgtype );

            UInt16 protocol = 0;
            reader.Read(out protocol);

            // Same range check as FR_C_Receiver.IsExist. Rejected ids return false; every other
            // path returns true.
            if (protocol >= (int)FR_C_PACKET.FR_C_PACKET_COUNT || protocol <= 0)
            {
                return false;
            }

            if (msgtype == (ushort)eMSG_TYPE.MT_TASK)
            {
                Int32 transId = 0;
                // Task messages carry an Int32 transaction id right after the protocol field.
                reader.Read(out transId);

                TransactionTask task = Singleton<TransactionTaskManager>.Instance.GetTask(transId);

                // A message for an unknown transaction id is dropped silently. When Execute
                // reports ER_Done, Success then Close run in that order; any other result leaves
                // the task open for later messages.
                if (task != null)
                {
                    if (task.Execute(protocol, ref reader) == ETransactionResult.ER_Done)
                    {
                        task.Success();
                        task.Close();
                    }
                }
            }
            else
            {
                // Invoke returns false for unhandled ids, but that result is ignored here.
                m_receiver.Invoke(protocol, reader);
            }
            return true;
        }
	}
}
