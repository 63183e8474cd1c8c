/*
 * Requests a resurrection from the host server and finishes when the matching reply is handled.
 * The request carries only the task's Id, and Start sends it only when the host connection has
 * finished initialising. Execute decodes PG_HS2C_RESURRECTION, passes it to the host connection's
 * RPC handler and returns ER_Done; other protocols return ER_Progress.
 */
namespace PelveVio
{
    public class ResurrectionTask : TransactionTask
    {
        /// <summary>
        /// Holds no state of its own; only the base constructor runs.
        /// </summary>
        public ResurrectionTask()
            :base(10000ul)
        {
            
        }

        public override void Start()
        {
            if (!KNetwork.Instance.m_hostNet.m_isInitComplete)
                return;
            KNetwork.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_RESURRECTION(Id));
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
                case P2P_PROTOCOL_s.PG_HS2C_RESURRECTION:
                    {
                        var pkt = new HS_C_Packet.PKT_HS2C_RESURRECTION(ref reader);
                        return HANDLE_HS2C_RESURRECTION(ref pkt);
                    }
               
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_RESURRECTION(ref HS_C_Packet.PKT_HS2C_RESURRECTION pkt)
        {
            KNetwork.Instance.m_hostNet.RPC_HS2C_RESURRECTION(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
