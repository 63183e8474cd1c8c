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

        public int HostPort { get { return m_hostPort; } }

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
                    connection.Run(isHost ? (Connection.Handler)OnHostPacket : OnFrontPacket);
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

        // Front server: version check and key exchange, then the host address, account id and one-time key.
        private void OnFrontPacket(Connection connection, ushort protocol, PacketReader reader)
        {
            try
            {
                AnswerFront(connection, protocol, reader);
            }
            catch (Exception e)
            {
                Log("front", "protocol " + protocol + " failed: " + e.Message);
            }
        }

        private void AnswerFront(Connection connection, ushort protocol, PacketReader reader)
        {
            switch ((FR_C_PACKET)protocol)
            {
                case FR_C_PACKET.C2FR_CHECK_VERSION:
                {
                    PKT_C2FR_CHECK_VERSION request = new PKT_C2FR_CHECK_VERSION(ref reader);
                    PKT_FR2C_CHECK_VERSION reply = new PKT_FR2C_CHECK_VERSION();
                    reply.m_result = (byte)PKT_FR2C_CHECK_VERSION.Result.SUCCESS;
                    connection.Send((ushort)FR_C_PACKET.FR2C_CHECK_VERSION, reply);
                    connection.SendCipherKey((ushort)FR_C_PACKET.FR2C_CIPHER_KEY);
                    Log("front", "CHECK_VERSION packet " + request.m_packetVersion + " -> SUCCESS, CIPHER_KEY");
                    break;
                }
                case FR_C_PACKET.C2FR_ENTER_W2_WORLD:
                {
                    PKT_C2FR_ENTER_W2_WORLD request = new PKT_C2FR_ENTER_W2_WORLD(ref reader);
                    EnterWorld(connection, request.m_taskId, request.m_userId);
                    break;
                }
                case FR_C_PACKET.C2FR_DEV_ENTER_W2_WORLD:
                {
                    PKT_C2FR_DEV_ENTER_W2_WORLD request = new PKT_C2FR_DEV_ENTER_W2_WORLD(ref reader);
                    EnterWorld(connection, request.m_taskId, request.m_vendorId);
                    break;
                }
                default:
                    Log("front", "protocol " + protocol + " not answered");
                    break;
            }
        }

        private void EnterWorld(Connection connection, uint taskId, string user)
        {
            PKT_FR2C_W2_SERVER_INFO info = new PKT_FR2C_W2_SERVER_INFO();
            lock (Account)
            {
                Account.OtpKey = m_random.Next(1, int.MaxValue);
                info.m_ip = "127.0.0.1";
                info.m_port = (uint)m_hostPort;
                info.m_accountID = Account.AccountId;
                info.m_optKey = Account.OtpKey;
                info.m_hostRoomIndex = 1;
            }
            connection.Send((ushort)FR_C_PACKET.FR2C_W2_SERVER_INFO, info);

            PKT_FR2C_ENTER_W2_WORLD reply = new PKT_FR2C_ENTER_W2_WORLD();
            reply.m_result = (byte)PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS;
            connection.Send((ushort)FR_C_PACKET.FR2C_ENTER_W2_WORLD, reply, taskId);
            Log("front", "ENTER_W2_WORLD user '" + user + "' -> W2_SERVER_INFO 127.0.0.1:" + m_hostPort + " account " + info.m_accountID + ", SUCCESS");
        }
    }
}
