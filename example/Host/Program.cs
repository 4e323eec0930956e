// The host program: sets the server address and the data folder, registers the scene table, loads "Logo", then reads
// typed commands (one a line) and runs frames in between. Every command ends with one result line:
// "ok: ...", "found: ...", "timeout: ...", "no such object: ...", "bad command: ..." or the screen print's "--- end".
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>Real milliseconds a frame takes at least (the network and HTTP run on their own threads meanwhile).</summary>
        private static int sPaceMs = 3;

        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            string data = Path.Combine(Path.GetTempPath(), "fish-host-data");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--server": Managers.NetMgr.SecondIp = args[++i]; break;
                    case "--data": data = args[++i]; break;
                    case "--pace": sPaceMs = int.Parse(args[++i]); break;
                }
            }
            EngineHost.PersistentDataPath = data;
            EngineHost.SceneBuilder = Scenes.Build;
            Application.LoadLevel("Logo");
            Frame();

            string line;
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (line == "quit")
                {
                    Console.WriteLine("ok: quit");
                    break;
                }
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
                }
            }
            if (EngineHost.QuitRequested)
            {
                Console.WriteLine("ok: Application.Quit");
            }
            return 0;
        }

        private static void Run(string line)
        {
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "wait":
                    Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / EngineHost.FrameTime));
                    Console.WriteLine("ok: " + line);
                    break;
                case "until":
                    Until(rest);
                    break;
                case "screen":
                    Console.Write(ScreenTree.Print());
                    break;
                case "click":
                    Act(rest, line, Actions.Click);
                    break;
                case "type":
                {
                    int s = rest.IndexOf(' ');
                    string text = s < 0 ? "" : rest.Substring(s + 1);
                    Act(s < 0 ? rest : rest.Substring(0, s), line, n => Actions.Type(n, text));
                    break;
                }
                case "select":
                {
                    int s = rest.LastIndexOf(' ');
                    int index = int.Parse(rest.Substring(s + 1));
                    Act(rest.Substring(0, s), line, n => Actions.Select(n, index));
                    break;
                }
                case "key":
                {
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                    EngineHost.SetKey(key, true);
                    Frame();
                    EngineHost.SetKey(key, false);
                    Frame();
                    Console.WriteLine("ok: " + line);
                    break;
                }
                case "mouse":
                {
                    string[] p = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    EngineHost.SetMousePosition(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
                    if (p.Length > 2)
                    {
                        EngineHost.SetMouseButton(0, p[2] == "down");
                    }
                    Frame();
                    Console.WriteLine("ok: " + line);
                    break;
                }
                default:
                    Console.WriteLine("bad command: " + line);
                    break;
            }
        }

        /// <summary>until TEXT [S]: frames until TEXT shows in the screen print, at most S seconds (default 10).</summary>
        private static void Until(string rest)
        {
            float seconds = 10;
            int s = rest.LastIndexOf(' ');
            if (s > 0 && float.TryParse(rest.Substring(s + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
            {
                seconds = v;
                rest = rest.Substring(0, s);
            }
            int frames = (int)Math.Round(seconds / EngineHost.FrameTime);
            for (int i = 0; ; i++)
            {
                if (ScreenTree.Print().Contains(rest))
                {
                    Console.WriteLine("found: " + rest);
                    return;
                }
                if (i >= frames || EngineHost.QuitRequested)
                {
                    Console.WriteLine("timeout: " + rest);
                    return;
                }
                Frame();
            }
        }

        /// <summary>Finds the object by PATH, acts on it, runs a frame.</summary>
        private static void Act(string path, string line, Action<Node> action)
        {
            Node n = ScreenTree.Find(path);
            if (n == null)
            {
                Console.WriteLine("no such object: " + path);
                return;
            }
            try
            {
                action(n);
            }
            catch (CommandError)
            {
                throw;
            }
            catch (Exception e)
            {
                // a handler's exception is logged and the frames go on, as in Unity
                UnityEngine.Debug.LogException(e);
            }
            Frame();
            Console.WriteLine("ok: " + line);
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>One frame; while an HTTP request is out, the frame waits for it (at most 5 s), as a fast network would.</summary>
        private static void Frame()
        {
            var sw = Stopwatch.StartNew();
            while (EngineHost.PendingWww > 0 && sw.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(1);
            }
            EngineHost.Frame();
            int left = sPaceMs - (int)sw.ElapsedMilliseconds;
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }
    }
}
