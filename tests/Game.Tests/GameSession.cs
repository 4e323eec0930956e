using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// A player's session for job tests: the server stand-in on a free loopback port pair (TCP N, HTTP N+1) and the host
    /// program (example/Host) against it, both as processes from the test output folder. Commands go to the host's standard
    /// input; each ends with one result line ("ok: ", "found: ", "timeout: ", "no such object: ", "bad command: ", "--- end").
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        private static readonly string[] ResultPrefixes = { "ok: ", "found: ", "timeout: ", "no such object: ", "bad command: ", "--- end" };

        private readonly List<string> mLines = new List<string>();
        private readonly List<string> mServerLines = new List<string>();
        private readonly object mLock = new object();
        private Process mServer;
        private Process mHost;
        private readonly string mDataDir;

        /// <summary>TCP port of the server (its HTTP side is Port + 1); a closed port when started without a server.</summary>
        public int Port { get; private set; }

        private GameSession()
        {
            mDataDir = Path.Combine(Path.GetTempPath(), "fish-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mDataDir);
        }

        /// <summary>Starts the server stand-in (unless withServer is false: the server is down) and the host.</summary>
        public static GameSession Start(bool withServer = true)
        {
            var s = new GameSession();
            try
            {
                s.Port = FreePortPair();
                if (withServer)
                {
                    s.mServer = Launch("GameServer.dll", "--port " + s.Port, s.mServerLines, s.mLock);
                    if (!s.WaitFor(s.mServerLines, l => l.Contains("http 127.0.0.1:"), 30000) || !s.WaitFor(s.mServerLines, l => l.Contains("tcp  127.0.0.1:"), 5000))
                    {
                        throw new Exception("server stand-in did not start:\n" + s.ServerOutput);
                    }
                }
                s.StartHost();
                return s;
            }
            catch
            {
                s.Dispose();
                throw;
            }
        }

        private void StartHost()
        {
            mHost = Launch("Host.dll", "--server 127.0.0.1:" + Port + " --data \"" + mDataDir + "\"", mLines, mLock);
        }

        /// <summary>Ends the program (its connection drops) and starts it again on the same data folder.</summary>
        public void RestartHost()
        {
            Stop(mHost);
            StartHost();
        }

        /// <summary>All the host's output so far.</summary>
        public string Output
        {
            get { lock (mLock) { return string.Join("\n", mLines); } }
        }

        /// <summary>All the server's output so far.</summary>
        public string ServerOutput
        {
            get { lock (mLock) { return string.Join("\n", mServerLines); } }
        }

        /// <summary>Sends a command and waits for its result line; returns the lines it printed (the result line last).</summary>
        public string Send(string command, int timeoutMs = 60000)
        {
            int start;
            lock (mLock)
            {
                start = mLines.Count;
            }
            mHost.StandardInput.WriteLine(command);
            mHost.StandardInput.Flush();
            var sw = Stopwatch.StartNew();
            bool exited = false;
            lock (mLock)
            {
                while (true)
                {
                    for (int i = start; i < mLines.Count; i++)
                    {
                        if (IsResult(mLines[i]))
                        {
                            return string.Join("\n", mLines.GetRange(start, i - start + 1));
                        }
                    }
                    int left = timeoutMs - (int)sw.ElapsedMilliseconds;
                    if (left <= 0 || exited)
                    {
                        throw new TimeoutException((exited ? "host exited" : "no result") + " for '" + command + "'; host output:\n"
                            + string.Join("\n", mLines.GetRange(start, mLines.Count - start)));
                    }
                    // after the host exits, one more wait for its last output
                    exited = mHost.HasExited;
                    Monitor.Wait(mLock, Math.Min(left, 200));
                }
            }
        }

        /// <summary>Runs frames until the text shows on the screen (at most the given simulated seconds).</summary>
        public bool Until(string text, double seconds = 10)
        {
            string r = Send("until " + text + " " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), 60000 + (int)(seconds * 1000));
            return r.EndsWith("found: " + text);
        }

        /// <summary>The screen print (the lines between "--- screen" and "--- end").</summary>
        public string Screen()
        {
            string r = Send("screen");
            int a = r.LastIndexOf("--- screen\n", StringComparison.Ordinal);
            int b = r.LastIndexOf("--- end", StringComparison.Ordinal);
            return a < 0 ? "" : r.Substring(a + 11, b - a - 11);
        }

        public string Wait(double seconds) { return Send("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), 60000 + (int)(seconds * 1000)); }
        public string Click(string path) { return Send("click " + path); }

        /// <summary>A guest login from the login screen to the lobby (the start button, as a player does).</summary>
        public void ToLobby()
        {
            Assert.True(Until("btnStartPlay", 30), Output);
            Assert.EndsWith("ok: click LoginPanel/btnStartPlay", Click("LoginPanel/btnStartPlay"));
            Assert.True(Until("RoomListPanel", 20), Output + "\n--- server\n" + ServerOutput);
        }

        /// <summary>The command's result line says it was carried out.</summary>
        public static void Ok(string result)
        {
            string last = result.Split('\n')[^1];
            Assert.True(last.StartsWith("ok:") || last.StartsWith("found:"), result);
        }

        /// <summary>How often part stands in text (e.g. a message id in the server's log).</summary>
        public static int Count(string text, string part)
        {
            return System.Text.RegularExpressions.Regex.Matches(text, System.Text.RegularExpressions.Regex.Escape(part)).Count;
        }
        public string Type(string path, string text) { return Send("type " + path + " " + text); }
        public string Select(string path, int index) { return Send("select " + path + " " + index); }
        public string Key(string name) { return Send("key " + name); }

        /// <summary>A GET on the server stand-in's HTTP side (e.g. "/test/push?uin=..&msg=.."), returning the body.</summary>
        public string ServerGet(string pathAndQuery)
        {
            using var http = new HttpClient();
            return http.GetStringAsync("http://127.0.0.1:" + (Port + 1) + pathAndQuery).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Stop(mHost);
            Stop(mServer);
            try
            {
                Directory.Delete(mDataDir, true);
            }
            catch (IOException)
            {
            }
        }

        private static bool IsResult(string line)
        {
            foreach (string p in ResultPrefixes)
            {
                if (line.StartsWith(p, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        private bool WaitFor(List<string> lines, Func<string, bool> match, int timeoutMs)
        {
            var sw = Stopwatch.StartNew();
            lock (mLock)
            {
                while (sw.ElapsedMilliseconds < timeoutMs)
                {
                    if (lines.Exists(l => match(l)))
                    {
                        return true;
                    }
                    Monitor.Wait(mLock, 100);
                }
            }
            return false;
        }

        private static Process Launch(string dll, string args, List<string> lines, object gate)
        {
            string dir = AppContext.BaseDirectory;
            // the dotnet that runs the tests runs the programs too
            string dotnet = Environment.ProcessPath;
            if (dotnet == null || !Path.GetFileNameWithoutExtension(dotnet).Equals("dotnet", StringComparison.OrdinalIgnoreCase))
            {
                dotnet = "dotnet";
            }
            var psi = new ProcessStartInfo(dotnet, "\"" + Path.Combine(dir, dll) + "\" " + args)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                StandardInputEncoding = new UTF8Encoding(false)
            };
            var p = new Process { StartInfo = psi };
            DataReceivedEventHandler add = (sender, e) =>
            {
                if (e.Data == null)
                {
                    return;
                }
                lock (gate)
                {
                    lines.Add(e.Data);
                    Monitor.PulseAll(gate);
                }
            };
            p.OutputDataReceived += add;
            p.ErrorDataReceived += add;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        private static void Stop(Process p)
        {
            if (p == null)
            {
                return;
            }
            try
            {
                if (!p.HasExited)
                {
                    p.Kill(true);
                    p.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            p.Dispose();
        }

        /// <summary>A port N with N and N+1 both free on the loopback.</summary>
        private static int FreePortPair()
        {
            for (int tries = 0; tries < 50; tries++)
            {
                var a = new TcpListener(IPAddress.Loopback, 0);
                a.Start();
                int port = ((IPEndPoint)a.LocalEndpoint).Port;
                try
                {
                    if (port >= 65535)
                    {
                        continue;
                    }
                    var b = new TcpListener(IPAddress.Loopback, port + 1);
                    b.Start();
                    b.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    a.Stop();
                }
            }
            throw new Exception("no free port pair");
        }
    }

    /// <summary>
    /// The program and the server stand-in in this process, for jobs no button starts: the test calls the program's own
    /// code once the lobby is up. Dispose drops the program's objects, so that other engine tests run on an empty scene.
    /// </summary>
    public sealed class InProcessGame : IDisposable
    {
        public readonly GameServer.Server Server = new GameServer.Server();
        private readonly Action<string> mBuilder = EngineHost.SceneBuilder;

        public InProcessGame()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _ = Server.RunTcp(port);
            _ = new GameServer.Http(Server).Run(port + 1);
            Managers.NetMgr.SecondIp = "127.0.0.1:" + port;
            EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "fish-inproc-" + Guid.NewGuid().ToString("N"));
            EngineHost.SceneBuilder = Host.Scenes.Build;
        }

        /// <summary>Starts the program and logs in as a guest.</summary>
        public void ToLobby()
        {
            Application.LoadLevel("Logo");
            Frames(() => Shows("btnStartPlay"), 30);
            Click("LoginPanel/btnStartPlay");
            Frames(() => Shows("RoomListPanel"), 20);
        }

        public void Frames(Func<bool> done, float seconds)
        {
            // the server answers in real time: a loaded machine gets at least 10 s of it
            Stopwatch watch = Stopwatch.StartNew();
            for (int i = 0; !done() && (i < seconds / EngineHost.FrameTime || watch.Elapsed.TotalSeconds < 10); i++)
            {
                EngineHost.Frame();
                Thread.Sleep(3);
            }
            Assert.True(done(), Host.ScreenTree.Print());
        }

        public bool Shows(string text)
        {
            return Host.ScreenTree.Print().Contains(text);
        }

        public void Click(string path)
        {
            Host.Actions.Click(Host.ScreenTree.Find(path));
            EngineHost.Frame();
        }

        public void Dispose()
        {
            EngineHost.SceneBuilder = mBuilder;
            Managers.NetMgr.Inst.Close();
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                UnityEngine.Object.Destroy(go);
            }
            EngineHost.Frame();
            EngineHost.Frame();
        }
    }
}
