/*
 * Requests the player's info from the host server and forwards each reply packet to the host
 * connection as it arrives. Start sends one request with the task Id, and Execute maps nine
 * protocol numbers to their packet types and handlers. Eight of them (account, hero, equipped
 * items, non-stack and stack storage items, and the three mail lists) return ER_Progress. Only
 * protocol 1015 returns ER_Done, so the task ends on that packet.
 */
using UnityEngine;

namespace PelveVio
{
    public class GetMyInfoTask : TransactionTask
    {
        public GetMyInfoTask()
            : base(10000)
        {

        }

        public override void Start()
        {
            // Start returns early, sending nothing, while the host connection's init flag is
            // false.
            if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isInitComplete == false)
            {
                return;
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_INFO(Id));
        }

        public override void Success()
        {
        }

        public override void Error()
        {
        }

        /// <summary>
        /// Each branch builds the packet from the reader and hands it to the matching HANDLE
        /// method; the protocol values are distinct, so branch order does not change the result.
        /// Example: replies 1001, 1002, 1007, 1015 give ER_Progress three times, then ER_Done.
        /// </summary>
        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            if (protocol == 1001)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO rpc = new HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO(ref reader);
                return HANDLE_HS2C_GET_MY_ACCOUNT_INFO(ref rpc);
            }
            else if (protocol == 1002)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_HERO_INFO rpc = new HS_C_Packet.PKT_HS2C_GET_MY_HERO_INFO(ref reader);
                return HANDLE_HS2C_GET_MY_HERO_INFO(ref rpc);
            }
            else if (protocol == 1007)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_EQUIP_ITEMS rpc = new HS_C_Packet.PKT_HS2C_GET_MY_EQUIP_ITEMS(ref reader);
                return HANDLE_HS2C_GET_MY_EQUIP_ITEMS(ref rpc);
            }
            else if (protocol == 1008)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS rpc = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref reader);
                return HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref rpc);
            }
            else if (protocol == 1010)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS rpc = new HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref reader);
                return HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref rpc);
            }
            else if (protocol == 1501)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST rpc = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST(ref reader);
                return HANDLE_HS2C_GET_MY_MAIL_LIST(ref rpc);
            }
            else if (protocol == 1502)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST rpc = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST(ref reader);
                return HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST(ref rpc);
            }
            else if (protocol == 1503)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST rpc = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref reader);
                return HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref rpc);
            }
            else if (protocol == 1015)
            {
                HS_C_Packet.PKT_HS2C_GET_MY_INFO rpc = new HS_C_Packet.PKT_HS2C_GET_MY_INFO(ref reader);
                return HANDLE_HS2C_GET_MY_INFO(ref rpc);
            }
            // Unlisted protocols are not parsed and report ER_Progress.
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// Forwards the account info to the host connection and keeps the task open for further
        /// replies.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_ACCOUNT_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_ACCOUNT_INFO(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// Hero info is forwarded the same way and also returns ER_Progress.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_HERO_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_HERO_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_HERO_INFO(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_EQUIP_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_EQUIP_ITEMS pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_EQUIP_ITEMS(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// Protocol 1008 and this handler also appear in IdentifyItemTask, which forwards the same
        /// packet type to the same RPC method.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// The mail list, mail item list and mail mercenary list handlers each forward their packet
        /// to the RPC method of the same name.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_LIST(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_ITEM_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// This is the last of the mail list handlers; like the others, it returns ER_Progress.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref pkt);
            return ETransactionResult.ER_Progress;
        }

        /// <summary>
        /// Forwards the packet before returning ER_Done, so the host connection receives it even
        /// though the task finishes here.
        /// </summary>
        public ETransactionResult HANDLE_HS2C_GET_MY_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_INFO(ref pkt);
            return ETransactionResult.ER_Done;
        }
    }
}
