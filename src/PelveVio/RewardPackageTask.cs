/*
 * Claims one reward from a package on the host server, identified by package id, package index and
 * reward index. Start sends these once the host connection is initialised. A package status info
 * packet is forwarded to the host connection's RPC handler but returns ER_Progress, so the task
 * stays open. PG_HS2C_REWARD_PACKAGE is forwarded and returns ER_Done, ending the task, and
 * unlisted protocols return ER_Progress.
 */
namespace PelveVio
{
    public class RewardPackageTask : TransactionTask
    {
        private int m_packageIndex;
        private int m_rewardIndex;
        private ulong m_packageID;

        public RewardPackageTask(ulong packageID, int packageIndex, int rewardIndex)
            : base(10000ul)
        {
            m_packageIndex = packageIndex;
            m_rewardIndex = rewardIndex;
            m_packageID = packageID;
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;

            // The packet takes the package id first, then the package index and reward index,
            // which differs from the order the fields are declared in.
            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_PACKAGE(Id, m_packageID, m_packageIndex, m_rewardIndex));
        }

        public override void Success()
        {

        }

        public override void Error()
        {

        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            switch ((P2P_PROTOCOL_s)protocol)
            {
                case P2P_PROTOCOL_s.PG_HS2C_GET_PACKAGE_STATUS_INFO:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref reader);
                        return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);
                    }
                case P2P_PROTOCOL_s.PG_HS2C_REWARD_PACKAGE:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_REWARD_PACKAGE(ref reader);
                        return HANDLE_HS2C_REWARD_PACKAGE(ref pkt);
                    }

                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref pkt);

            // Status info is intermediate; only the reward reply completes the transaction.
            return ETransactionResult.ER_Progress;
        }

        public ETransactionResult HANDLE_HS2C_REWARD_PACKAGE(ref HS_C_Packet.PKT_HS2C_REWARD_PACKAGE pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_REWARD_PACKAGE(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
