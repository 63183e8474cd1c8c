// Stand-in for the game's front/host server: the console start (GAME_SERVER_PORT = front port, default 20000; host port + 1).
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = setting != null ? int.Parse(setting) : 20000;

            GameServer server = new GameServer(port);
            server.Start();

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            Thread input = new Thread(() => { Console.In.ReadToEnd(); stop.Set(); });
            input.IsBackground = true;
            input.Start();

            stop.WaitOne();
            server.Stop();
            GameServer.Log("server", "stopped");
        }
    }
}
