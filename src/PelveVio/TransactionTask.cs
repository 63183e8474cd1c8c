namespace PelveVio
{
    public enum ETransactionResult
    {
        ER_Progress,
        ER_Done,
    }

    // One request/reply exchange. Made -> registered with TransactionTaskManager and given a fresh Id;
    // Start() sends the request carrying Id; the server answers with group-1 packets carrying Id, each handed
    // to Execute(); ER_Done -> Success() and Close(). If the time runs out first the manager calls Error() and drops it.
    public abstract class TransactionTask
    {
        public uint Id { get; internal set; }
        /// <summary>
        /// Milliseconds, compared against a 32-bit elapsed time.
        /// </summary>
        public ulong m_timeout;     // ms
        internal int m_startTick;   // Environment.TickCount at registration

        protected TransactionTask(ulong timeout)
        {
            m_timeout = timeout;
            // Registered in the base constructor: Id is set before the derived constructor body
            // stores its fields.
            Singleton<TransactionTaskManager>.Instance.Add(this);
        }

        public abstract void Start();
        public abstract void Success();
        public abstract void Error();
        public abstract ETransactionResult Execute(ushort protocol, ref PacketReader reader);

        /// <summary>
        /// Only unregisters; it does not call Success or Error.
        /// </summary>
        public void Close()
        {
            Singleton<TransactionTaskManager>.Instance.Remove(this);
        }
    }
}
