using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace PelveVio
{
    // TCP client connection of the game (base of W2FrontServerNet and LowHostNet).
    //
    // Wire format (both directions): NetHeader (4 bytes: ushort size = whole packet incl. header,
    // ushort flags), then the rest of the packet; flags bit 0 (NetHeader.ENCRYPTED) = the bytes after
    // the header are RC4-encrypted.
    //   client->server: header, uint sequence (InitializePacket), ushort group, ushort protocol, body (ISND.RPC).
    //   server->client: header, ushort group (0 plain, 1 task), ushort protocol, [int transId if group 1], body.
    // Encryption rule: a request is encrypted and flagged iff its IsEncrypt() == eSND_FLAG.ENCRYPT;
    // 0 and DYNAMIC go out plain and unflagged (CHECK_VERSION, KEEP_ALIVE). The client sends ENCRYPT
    // requests only after the CIPHER_KEY exchange. The receiver decrypts a packet only when its flag is set,
    // so each side keeps one RC4 stream per direction per connection, advanced only by flagged packets.
    // The server may send any packet plain or encrypted (CIPHER_KEY itself must be plain).
    //
    // A background thread connects and cuts the received stream into whole packets; everything it
    // produces (connected, packets, closed) is queued and handed over on the thread that calls Process.
    public abstract class TcpNetManager
    {
        /// <summary>
        /// Kinds of work the receive thread hands to Process.
        /// </summary>
        private enum EventKind { Connected, Packet, Closed }

        private struct NetEvent
        {
            public EventKind m_kind;
            public int m_serial;    // m_serial of the manager when queued
            public byte[] m_packet;
        }

        private readonly object m_lock = new object();
        private Socket m_socket;
        private int m_serial;   // +1 on every Initialize/DisConnect: events queued before are dropped
        private Queue<NetEvent> m_events = new Queue<NetEvent>();
        private Action m_onConnected;
        private Action m_onClosed;

        public void SetOnConnectedAction(Action action)
        {
            m_onConnected = action;
        }

        public void SetOnClosedAction(Action action)
        {
            m_onClosed = action;
        }

        // Starts connecting; the connected (or, on failure, closed) action runs in a later Process.
        public virtual bool Initialize(string address, ushort port)
        {
            Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            Socket old;
            lock (m_lock)
            {
                old = m_socket;
                m_socket = socket;
                // Bumping the serial makes Process skip every event queued for the previous
                // connection.
                ++m_serial;
            }
            // Closed outside the lock; the old Run thread then fails, and its Lost finds m_socket
            // changed and queues nothing.
            if (old != null)
                old.Close();

            // Each thread holds its own socket, so Enqueue and Lost can tell its events from the
            // current connection's.
            Thread thread = new Thread(() => Run(socket, address, port));
            thread.IsBackground = true;
            thread.Start();
            // Always true: a connect failure shows up later as the Closed action.
            return true;
        }

        public void DisConnect()
        {
            Socket socket;
            lock (m_lock)
            {
                socket = m_socket;
                // A second DisConnect, or one after the connection was lost, does nothing.
                if (socket == null)
                    return;
                m_socket = null;
                ++m_serial;
                // Queued with the new serial, so it survives Process's filter while everything
                // queued earlier is dropped.
                m_events.Enqueue(new NetEvent { m_kind = EventKind.Closed, m_serial = m_serial });
            }
            // The Run thread's later Lost sees m_socket null and adds no second Closed.
            Shut(socket);
        }

        public void Send(ISND snd)
        {
            Socket socket;
            lock (m_lock)
                socket = m_socket;
            // Requests made while not connected are dropped silently.
            if (socket == null || !socket.Connected)
                return;

            int headerSize = NetHeader.GetSizeOf();
            PacketWriter ar = new PacketWriter(snd.GetBufferSize());
            // Header space is reserved first; the header is written last, once the size is known.
            ar.GetBuffer.m_length = headerSize;
            InitializePacket(ref ar);
            snd.RPC(ref ar);
            FinalizePacket(ref ar);

            NetHeader header;
            // Example: 4 header + 4 sequence + 2 group + 2 protocol + 8 body bytes gives 20. Taken
            // before EncryptPacket, so encryption must keep the length.
            header.m_size = (ushort)ar.GetBuffer.m_length;
            header.m_flags = 0;
            if (snd.IsEncrypt() == (byte)eSND_FLAG.ENCRYPT)
            {
                header.m_flags = NetHeader.ENCRYPTED;
                EncryptPacket(ref ar);
            }
            // Written after encryption so the header itself stays plain.
            header.Write(ar.GetBuffer.m_buffer, ar.GetBuffer.Offset);

            try
            {
                socket.Send(ar.GetBuffer.m_buffer, ar.GetBuffer.Offset, ar.GetBuffer.m_length, SocketFlags.None);
            }
            catch (Exception)
            {
                // A failed send is treated as a lost connection; Lost only acts if this socket is
                // still current.
                Lost(socket);
            }
        }

        // Runs the queued connected/closed actions and packets, on the caller's thread.
        public void Process(uint tick)
        {
            // The queue is swapped under the lock and run outside it, so callbacks can call Send,
            // DisConnect or Initialize and the receive thread is not held up.
            Queue<NetEvent> events;
            lock (m_lock)
            {
                if (m_events.Count == 0)
                    return;
                events = m_events;
                m_events = new Queue<NetEvent>();
            }

            while (events.Count > 0)
            {
                NetEvent e = events.Dequeue();
                // A callback that disconnects or reconnects mid-batch changes m_serial, so the
                // rest of this batch is dropped too.
                if (e.m_serial != m_serial)
                    continue;   // the connection was closed or replaced meanwhile
                switch (e.m_kind)
                {
                case EventKind.Connected:
                    if (m_onConnected != null)
                        m_onConnected();
                    break;
                case EventKind.Closed:
                    if (m_onClosed != null)
                        m_onClosed();
                    break;
                case EventKind.Packet:
                    int size = e.m_packet.Length;
                    // Decrypted in queue order on this thread, so flagged packets advance the
                    // receive RC4 stream in arrival order.
                    if ((NetHeader.Read(e.m_packet, 0).m_flags & NetHeader.ENCRYPTED) != 0)
                        DecryptPacket(e.m_packet, size);
                    OnRecvMessage(e.m_packet, size);
                    break;
                }
            }
        }

        protected abstract void InitializePacket(ref PacketWriter ar);
        protected abstract void FinalizePacket(ref PacketWriter ar);
        protected abstract void EncryptPacket(ref PacketWriter ar);
        protected abstract void DecryptPacket(byte[] buffer, int size);
        protected abstract bool OnRecvMessage(byte[] buffer, int size);

        // Background thread: connect, then read and cut the stream into whole packets.
        private void Run(Socket socket, string address, ushort port)
        {
            try
            {
                socket.Connect(address, port);
                // If Initialize replaced this socket during Connect, Enqueue drops the event.
                Enqueue(socket, new NetEvent { m_kind = EventKind.Connected });

                int headerSize = NetHeader.GetSizeOf();
                // Doubles when full, so packets longer than 4096 bytes still fit; m_size caps a
                // packet at 65535.
                byte[] stream = new byte[4096];
                int length = 0;
                while (true)
                {
                    if (length == stream.Length)
                        Array.Resize(ref stream, stream.Length * 2);
                    int read = socket.Receive(stream, length, stream.Length - length, SocketFlags.None);
                    // 0 bytes means the server closed the connection.
                    if (read <= 0)
                        break;
                    length += read;

                    int start = 0;
                    while (length - start >= headerSize)
                    {
                        int size = NetHeader.Read(stream, start).m_size;
                        // A size below the header would never advance start; throwing ends the
                        // thread through Lost.
                        if (size < headerSize)
                            throw new InvalidOperationException("bad packet size " + size);
                        // A partial packet stays in the buffer for the next Receive.
                        if (length - start < size)
                            break;
                        // Copied out so the stream buffer can be compacted and reused.
                        byte[] packet = new byte[size];
                        Buffer.BlockCopy(stream, start, packet, 0, size);
                        Enqueue(socket, new NetEvent { m_kind = EventKind.Packet, m_packet = packet });
                        start += size;
                    }
                    // Moves leftover bytes to the front. Example: length 30, start 24 moves 6
                    // bytes to 0 and leaves length 6.
                    Buffer.BlockCopy(stream, start, stream, 0, length - start);
                    length -= start;
                }
            }
            catch (Exception)
            {
            }
            // Reached after any failure, including Connect, and after a normal close.
            Lost(socket);
        }

        private void Enqueue(Socket socket, NetEvent e)
        {
            lock (m_lock)
            {
                // Events from a replaced or disconnected socket are discarded.
                if (m_socket != socket)
                    return;
                // Stamped at enqueue, under the same lock that changes m_serial.
                e.m_serial = m_serial;
                m_events.Enqueue(e);
            }
        }

        // The connection broke (or the server closed it): closed action on the next Process.
        private void Lost(Socket socket)
        {
            lock (m_lock)
            {
                // Only the current socket reports Closed, so Closed is raised at most once per
                // connection.
                if (m_socket != socket)
                    return;
                m_socket = null;
                m_events.Enqueue(new NetEvent { m_kind = EventKind.Closed, m_serial = m_serial });
            }
            Shut(socket);
        }

        private static void Shut(Socket socket)
        {
            try
            {
                // Shutdown throws on a socket that never connected; ignored so Close still runs.
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }
    }
}
