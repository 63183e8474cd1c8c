using System;
using System.Text;
using PelveVio;
using Xunit;

public class NetCoreTests
{
    [Fact]
    public void Arc4MatchesPublishedVector()
    {
        byte[] key = Encoding.ASCII.GetBytes("Key");
        byte[] data = Encoding.ASCII.GetBytes("Plaintext");

        // The key stream carries on across calls: encrypting in two pieces gives the same bytes.
        Arc4 arc4 = new Arc4(ref key, key.Length);
        arc4.Encrypt(ref data, ref data, 0, 4);
        arc4.Encrypt(ref data, ref data, 4, data.Length - 4);
        Assert.Equal("BBF316E8D940AF0AD3", Convert.ToHexString(data));

        Arc4 back = new Arc4(ref key, key.Length);
        back.Decrypt(ref data, ref data, 0, data.Length);
        Assert.Equal("Plaintext", Encoding.ASCII.GetString(data));
    }

    private class CountingTask : TransactionTask
    {
        public int m_errors;
        public CountingTask() : base(10000) { }
        public override void Start() { }
        public override void Success() { }
        public override void Error() { ++m_errors; }
        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader) { return ETransactionResult.ER_Done; }
    }

    [Fact]
    public void TimedOutTaskGetsErrorAndLeavesManager()
    {
        CountingTask task = new CountingTask();
        int id = (int)task.Id;
        Assert.Same(task, TransactionTaskManager.Instance.GetTask(id));

        TransactionTaskManager.Instance.Process((ulong)Environment.TickCount);
        Assert.Equal(0, task.m_errors);
        Assert.Same(task, TransactionTaskManager.Instance.GetTask(id));

        TransactionTaskManager.Instance.Process(unchecked((ulong)(Environment.TickCount + 10001)));
        Assert.Equal(1, task.m_errors);
        Assert.Null(TransactionTaskManager.Instance.GetTask(id));
    }
}
