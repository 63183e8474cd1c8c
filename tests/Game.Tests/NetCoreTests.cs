/*
 * Tests three parts of the network core. The first is the Arc4 cipher: its key stream continues
 * across calls, and a fresh instance reverses it. The second is the timeout handling of the shared
 * TransactionTaskManager. A task joins that manager as soon as it is constructed, since GetTask
 * returns it straight away. The third is how W2FrontServerNet receives packets. Task packets built
 * by TaskPacket go over a loopback socket, cut at awkward points or sent back to back. Each must
 * still reach the task whose id it carries, whole and in order.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FR_C_Packet;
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
        // Two in-place calls cover bytes 0–3 and then 4–8 of the 9-byte text.
        arc4.Encrypt(ref data, ref data, 0, 4);
        arc4.Encrypt(ref data, ref data, 4, data.Length - 4);
        Assert.Equal("BBF316E8D940AF0AD3", Convert.ToHexString(data));

        // A new instance starts its key stream from the beginning, so one call over all 9 bytes
        // undoes both pieces; reusing arc4 would carry on from byte 9 and give the wrong bytes.
        Arc4 back = new Arc4(ref key, key.Length);
        back.Decrypt(ref data, ref data, 0, data.Length);
        Assert.Equal("Plaintext", Encoding.ASCII.GetString(data));
    }

    /// <summary>
    /// Error only counts its calls, so the test can tell whether a timeout reached the task and how
    /// often.
    /// </summary>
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

        // At the current tick none of the 10000 has passed, so the task must get no Error and stay
        // registered.
        TransactionTaskManager.Instance.Process((ulong)Environment.TickCount);
        Assert.Equal(0, task.m_errors);
        Assert.Same(task, TransactionTaskManager.Instance.GetTask(id));

        // One tick past the 10000 given to the base constructor puts the task over its limit.
        // unchecked lets the sum wrap instead of throwing where arithmetic is checked.
        TransactionTaskManager.Instance.Process(unchecked((ulong)(Environment.TickCount + 10001)));
        Assert.Equal(1, task.m_errors);
        Assert.Null(TransactionTaskManager.Instance.GetTask(id));
    }

    /// <summary>
    /// Execute returns ER_Progress, so the task stays with the manager and receives every packet
    /// that carries its id; m_hosts keeps the order of arrival.
    /// </summary>
    private class ServerInfoProbe : TransactionTask
    {
        public List<string> m_hosts = new List<string>();
        public ServerInfoProbe() : base(10000) { }
        public override void Start() { }
        public override void Success() { }
        public override void Error() { }
        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            m_hosts.Add(new PKT_FR2C_W2_SERVER_INFO(ref reader).m_ip);
            return ETransactionResult.ER_Progress;
        }
    }

    /// <summary>
    /// Packet layout: a 4-byte NetHeader, the message type, the packet id, the task id as an int,
    /// then the body.
    /// </summary>
    private static byte[] TaskPacket(uint taskId, string host)
    {
        PKT_FR2C_W2_SERVER_INFO pkt = new PKT_FR2C_W2_SERVER_INFO();
        pkt.m_ip = host;
        PacketWriter ar = new PacketWriter(2048);
        ar.Write(0u); // room for the 4-byte NetHeader, filled in below
        ar.Write((ushort)eMSG_TYPE.MT_TASK);
        ar.Write((ushort)FR_C_PACKET.FR2C_W2_SERVER_INFO);
        ar.Write((int)taskId);
        pkt.Serialize(ref ar);
        // The size is taken after the body is written, so it counts the header's own 4 bytes.
        new NetHeader { m_size = (ushort)ar.GetBuffer.m_length }.Write(ar.GetBuffer.m_buffer, 0);
        // The writer's buffer holds 2048 bytes; only the written length is sent.
        return ar.GetBuffer.m_buffer.AsSpan(0, ar.GetBuffer.m_length).ToArray();
    }

    [Fact]
    public void FrontServerPacketsReachTheirHandlerWholeHoweverTheStreamSplits()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        W2FrontServerNet net = new W2FrontServerNet();
        // Initialize has to start the connection before AcceptTcpClient below, which blocks until
        // a client connects.
        net.Initialize("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
        ServerInfoProbe probe = new ServerInfoProbe();
        using (TcpClient peer = listener.AcceptTcpClient())
        {
            NetworkStream stream = peer.GetStream();
            // The pieces are offset and count: bytes 0–2 stop inside the header, 3–7 stop inside
            // the type and packet id, and the rest follows. Each 20 ms pause lets a piece arrive
            // on its own.
            byte[] split = TaskPacket(probe.Id, "split");
            foreach (int[] piece in new[] { new[] { 0, 3 }, new[] { 3, 5 }, new[] { 8, split.Length - 8 } })
            {
                stream.Write(split, piece[0], piece[1]);
                stream.Flush();
                Thread.Sleep(20);
            }
            byte[] first = TaskPacket(probe.Id, "first"), second = TaskPacket(probe.Id, "second");
            byte[] both = new byte[first.Length + second.Length];
            first.CopyTo(both, 0);
            second.CopyTo(both, first.Length);
            // Two packets in one write, so a single read can hold the end of one and the start of
            // the next.
            stream.Write(both, 0, both.Length);

            // Polls about 200 times, 5 ms apart, until three hosts arrive. Process(0) is what
            // reads the socket and hands packets to the task.
            for (int i = 0; i < 200 && probe.m_hosts.Count < 3; ++i)
            {
                net.Process(0);
                Thread.Sleep(5);
            }
        }
        net.DisConnect();
        listener.Stop();
        probe.Close();
        Assert.Equal(new[] { "split", "first", "second" }, probe.m_hosts);
    }
}
