using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServerStandIn;
using PelveVio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the program as the player does it: the server stand-in on loopback, the KApp object,
// frames, and a person's clicks and typing through the NGUI stand-in.
public sealed class Session : IDisposable
{
    public readonly GameServer Server;
    readonly string m_prefs;

    public Session(string prefsDir = null)
    {
        // Clears loop state and queued transactions left by an earlier session before anything of
        // this one is made.
        EngineLoop.Reset();
        Singleton<TransactionTaskManager>.Instance.AllClear();
        // Each session gets its own temp dir unless one is passed in; passing the same dir lets a
        // later session read what an earlier one saved.
        m_prefs = prefsDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", m_prefs);
        // A fixed seed makes the random results the same on every run.
        Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "7");
        // Reset again now that this session's prefs dir and seed are in the environment.
        EngineLoop.Reset();

        int port = FreePort();
        Server = new GameServer(port);
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_FRONT_SERVER", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_FRONT_PORT", port.ToString());

        // Made last, after the server runs and the front address is set, so its start-up finds the
        // server.
        new GameObject("KApp").AddComponent<KApp>();
    }

    public string PrefsDir { get { return m_prefs; } }

    static int FreePort()
    {
        // The front port and the host port next to it must both be free.
        for (int i = 0; i < 20; ++i)
        {
            // Port 0 lets the system pick a free port; the probe is stopped at once so the server
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                // If port+1 is taken this throws SocketException and another pair is tried, up to
                // 20 times.
                var next = new TcpListener(IPAddress.Loopback, port + 1);
                next.Start();
                next.Stop();
                return port;
            }
            catch (SocketException) { }
        }
        throw new InvalidOperationException("no free port pair");
    }

    // Runs frames until done() holds; replies come over real sockets, so frames give them a moment.
    public bool RunUntil(Func<bool> done, float seconds = 30f)
    {
        // Time is counted in frames of FrameTime, not wall time; the 1 ms sleep gives the socket
        // threads real time to answer.
        for (float t = 0; t < seconds; t += EngineLoop.FrameTime)
        {
            if (done())
                return true;
            EngineLoop.Step();
            Thread.Sleep(1);
        }
        // One last check, so a reply handled in the final frame still counts.
        return done();
    }

    public void Run(float seconds)
    {
        // done() never holds, so this just runs frames for that many seconds.
        RunUntil(() => false, seconds);
    }

    public string Screen { get { return UIScreen.Draw(); } }

    public bool Shows(string text)
    {
        return Screen.Contains(text);
    }

    public void WaitFor(string text, float seconds = 30f)
    {
        Assert.True(RunUntil(() => Shows(text), seconds), "'" + text + "' never showed; screen:\n" + Screen);
    }

    public void Click(string name)
    {
        Assert.True(RunUntil(() => UIScreen.Click(name), 10f), "nothing to click named '" + name + "'; screen:\n" + Screen);
        EngineLoop.Step();
    }

    public void Type(string name, string text)
    {
        Assert.True(UIScreen.Type(name, text), "no input named '" + name + "'; screen:\n" + Screen);
        EngineLoop.Step();
    }

    // Start-up: splashes, the permission the sign-in asks for, tables, then "touch".
    public void StartUp()
    {
        WaitFor("로그인시 다음과 같은 권한이 필요합니다.", 60f);
        Click("btn_0");
        WaitFor("Touch to start", 60f);
    }

    // Start-up, login, nickname: the way into the lobby.
    public void Login(string nickname = "hero")
    {
        StartUp();
        Click("btn_login");
        // Typing an empty string serves as a check that the nickname input exists yet.
        Assert.True(RunUntil(() => UIScreen.Type("input", ""), 30f), "no nickname input; screen:\n" + Screen);
        Type("input", nickname);
        Run(1.5f); // the window binds its OK button a second after it opens
        Click("btn_0");
        Assert.True(RunUntil(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null && KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY, 60f), "no lobby; screen:\n" + Screen);
        WaitFor("root help"); // the first visit's help
        Click("btn_close");
    }

    public void Dispose()
    {
        Server.Stop();
        EngineLoop.Reset();
        Singleton<TransactionTaskManager>.Instance.AllClear();
        // A directory that can't be deleted is left behind rather than failing the test.
        try { Directory.Delete(m_prefs, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}
