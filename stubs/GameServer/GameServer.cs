// Stand-in for the game's front/host server: listens on 127.0.0.1 (front port, host port next to it) and answers the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FR_C_Packet;
using PelveVio;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public Account Account;
        public DataTables Data;

        private int m_frontPort;
        private int m_hostPort;
        private TcpListener m_front;
        private TcpListener m_host;
        private List<Connection> m_connections = new List<Connection>();
        private List<Connection> m_hostConnections = new List<Connection>();
        private Random m_random;

        public GameServer(int frontPort)
        {
            m_frontPort = frontPort;
            m_hostPort = frontPort + 1;
            string seed = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
            m_random = seed != null ? new Random(int.Parse(seed)) : new Random();
            Data = new DataTables(Path.Combine(AppContext.BaseDirectory, "Resources", "data"));
            Account = new Account(Data, m_random);
        }

        public void Start()
        {
            m_front = new TcpListener(IPAddress.Loopback, m_frontPort);
            m_host = new TcpListener(IPAddress.Loopback, m_hostPort);
            m_front.Start();
            m_host.Start();
            StartThread(() => Accept(m_front, false));
            StartThread(() => Accept(m_host, true));
            Log("server", "front 127.0.0.1:" + m_frontPort + ", host 127.0.0.1:" + m_hostPort + ", " + Data.Items.Count + " items in the data tables");
        }

        public void Stop()
        {
            m_front.Stop();
            m_host.Stop();
            List<Connection> open;
            lock (m_connections)
                open = new List<Connection>(m_connections);
            foreach (Connection connection in open)
                connection.Close();
        }

        private static void StartThread(ThreadStart run)
        {
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Accept(TcpListener listener, bool isHost)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;     // stopped
                }
                socket.NoDelay = true;
                Connection connection = new Connection(socket);
                lock (m_connections)
                {
                    m_connections.Add(connection);
                    if (isHost)
                        m_hostConnections.Add(connection);
                }
                StartThread(() =>
                {
                    connection.Run((c, protocol, reader) => OnPacket(isHost, c, protocol, reader));
                    lock (m_connections)
                    {
                        m_connections.Remove(connection);
                        m_hostConnections.Remove(connection);
                    }
                });
            }
        }

        public static void Log(string server, string line)
        {
            Console.WriteLine("[" + server + "] " + line);
        }

        // Every request is answered under the account lock, one log line each.
        private void OnPacket(bool isHost, Connection c, ushort protocol, PacketReader reader)
        {
            string line;
            try
            {
                lock (Account)
                    line = isHost ? Answer(c, protocol, reader) : AnswerFront(c, protocol, reader);
            }
            catch (Exception e)
            {
                line = "protocol " + protocol + " failed: " + e.Message;
            }
            Log(isHost ? "host" : "front", line);
        }

        // Front server: version check and key exchange, then the host address, account id and one-time key.
        private string AnswerFront(Connection c, ushort protocol, PacketReader r)
        {
            switch ((FR_C_PACKET)protocol)
            {
                case FR_C_PACKET.C2FR_CHECK_VERSION:
                {
                    PKT_C2FR_CHECK_VERSION q = new PKT_C2FR_CHECK_VERSION(ref r);
                    PKT_FR2C_CHECK_VERSION p = new PKT_FR2C_CHECK_VERSION();
                    p.m_result = (byte)PKT_FR2C_CHECK_VERSION.Result.SUCCESS;
                    c.Send((ushort)FR_C_PACKET.FR2C_CHECK_VERSION, p);
                    c.SendCipherKey((ushort)FR_C_PACKET.FR2C_CIPHER_KEY);
                    return "CHECK_VERSION packet " + q.m_packetVersion + " -> SUCCESS, CIPHER_KEY";
                }
                case FR_C_PACKET.C2FR_ENTER_W2_WORLD:
                {
                    PKT_C2FR_ENTER_W2_WORLD q = new PKT_C2FR_ENTER_W2_WORLD(ref r);
                    Account.OtpKey = m_random.Next(1, int.MaxValue);
                    PKT_FR2C_W2_SERVER_INFO info = new PKT_FR2C_W2_SERVER_INFO();
                    info.m_ip = "127.0.0.1";
                    info.m_port = (uint)m_hostPort;
                    info.m_accountID = Account.AccountId;
                    info.m_optKey = Account.OtpKey;
                    info.m_hostRoomIndex = 1;
                    c.Send((ushort)FR_C_PACKET.FR2C_W2_SERVER_INFO, info);
                    PKT_FR2C_ENTER_W2_WORLD p = new PKT_FR2C_ENTER_W2_WORLD();
                    p.m_result = (byte)PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS;
                    c.Send((ushort)FR_C_PACKET.FR2C_ENTER_W2_WORLD, p, q.m_taskId);
                    return "ENTER_W2_WORLD user '" + q.m_userId + "' -> W2_SERVER_INFO 127.0.0.1:" + m_hostPort + " account " + info.m_accountID + ", SUCCESS";
                }
            }
            return "protocol " + protocol + " not answered";
        }
    }
}
