// The start: does Unity's part and no more. It makes the KApp object, runs the engine stand-in's
// frames at a steady rate in real time, and takes typed commands between frames, drawing the screen
// after each: show, click NAME, type NAME TEXT, key NAME, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
    static int Main()
    {
        // The stand-in world has no other server: the client's front server is this machine unless a setting says otherwise.
        if (Environment.GetEnvironmentVariable("GAME_FRONT_SERVER") == null)
            Environment.SetEnvironmentVariable("GAME_FRONT_SERVER", "127.0.0.1");

        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        new GameObject("KApp").AddComponent<KApp>();

        var clock = Stopwatch.StartNew();
        double next = 0;
        float waiting = 0;
        while (!EngineLoop.QuitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            if (now < next)
            {
                Thread.Sleep(TimeSpan.FromSeconds(Math.Min(next - now, EngineLoop.FrameTime)));
                continue;
            }
            next += EngineLoop.FrameTime;
            EngineLoop.Step();

            if (waiting > 0)
            {
                waiting -= EngineLoop.FrameTime;
                if (waiting <= 0)
                    Console.WriteLine(UIScreen.Draw());
                continue;
            }
            if (!commands.TryTake(out string command))
                continue;
            string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "quit":
                    return 0;
                case "show":
                    break;
                case "click":
                    if (!UIScreen.Click(rest))
                        Console.WriteLine("nothing to click named '" + rest + "'");
                    break;
                case "type":
                    string[] nameText = rest.Split(' ', 2);
                    if (!UIScreen.Type(nameText[0], nameText.Length > 1 ? nameText[1] : ""))
                        Console.WriteLine("no input named '" + nameText[0] + "'");
                    break;
                case "key":
                    if (Enum.TryParse(rest, true, out KeyCode key))
                        Input.PressKey(key);
                    else
                        Console.WriteLine("no key named '" + rest + "'");
                    break;
                case "wait":
                    if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out waiting))
                        continue;
                    Console.WriteLine("wait takes seconds, e.g. wait 2");
                    break;
                default:
                    Console.WriteLine("commands: show, click NAME, type NAME TEXT, key NAME, wait SECONDS, quit");
                    continue;
            }
            EngineLoop.Step();
            Console.WriteLine(UIScreen.Draw());
        }
        return 0;
    }
}
