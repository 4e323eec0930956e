// Stand-in for the game server: the program. `GameServer --port N` listens on 127.0.0.1: TCP on N, HTTP on N+1.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 10080;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            }
            // The codec round trips every message class once, so a wire mismatch shows at the start.
            List<string> bad = Codec.SelfCheck();
            Server.Log("codec " + Codec.C2S.Count + " C2S, " + Codec.S2C.Count + " S2C" + (bad.Count == 0 ? ", all round trip" : ", broken: " + string.Join(", ", bad)));
            if (Array.IndexOf(args, "--check") >= 0) return bad.Count == 0 ? 0 : 1;

            Server server = new Server();
            Task tcp = server.RunTcp(port);
            Task http = new Http(server).Run(port + 1);
            Task.WaitAny(tcp, http);
            Server.Log("stopped: " + (tcp.Exception ?? http.Exception)?.GetBaseException().Message);
            return 1;
        }
    }
}
