// Stand-in for the game server: the HTTP side on port+1 (gamesvrstatus.aspx, notice.aspx) and the tests' calls:
//   /test/push?uin=U&msg=ID&Field=value...   sends S2C message ID to account U (all logged-in players without uin)
//   /test/set?uin=U|device=D&Field=value...   sets an account's fields (a device id not yet known creates the account)
//   /test/config?Field=value...               sets the server-wide Config fields
// A value is the field's JSON (numbers, lists, objects) or, for a string field, the plain text. /test/push also takes the
// whole message as a JSON body. Each answers 200 with a short text, or 400 with the reason.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using Core.Net;

namespace GameServer
{
    public sealed class Http
    {
        private static readonly JsonSerializerOptions mJson = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        private readonly Server mServer;
        private readonly Dictionary<string, Func<NameValueCollection, string, string>> mRoutes;

        public Http(Server server)
        {
            mServer = server;
            mRoutes = new Dictionary<string, Func<NameValueCollection, string, string>>(StringComparer.OrdinalIgnoreCase)
            {
                { "/gamesvrstatus.aspx", (q, body) => mServer.World.Config.Status },
                { "/notice.aspx", (r, body) => JsonSerializer.Serialize(mServer.World.Config.Notices, mJson) },
                { "/test/push", Push },
                { "/test/set", Set },
                { "/test/config", (q, body) => Apply(mServer.World.Config, q) },
            };
        }

        public async Task Run(int port)
        {
            HttpListener listener = Listen(port);
            Server.Log("http 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext ctx = await listener.GetContextAsync();
                _ = Task.Run(() => Answer(ctx));
            }
        }

        /// <summary>
        /// .NET's HttpListener (Unix) fails to start with "Value cannot be null" when a client's connection is already waiting
        /// on the port as it starts (a client that asks before the server is up); its half-made socket holds the port until
        /// it is collected, so collect it and start again.
        /// </summary>
        private static HttpListener Listen(int port)
        {
            for (int tries = 1; ; tries++)
            {
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    listener.Start();
                    return listener;
                }
                catch (ArgumentNullException) when (tries < 5)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            HttpListenerRequest r = ctx.Request;
            int status = 200;
            string text;
            Func<NameValueCollection, string, string> route;
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(r.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                if (mRoutes.TryGetValue(r.Url.AbsolutePath, out route))
                {
                    lock (mServer.Lock)
                    {
                        text = route(HttpUtility.ParseQueryString(r.Url.Query), body);
                    }
                }
                else
                {
                    status = 404;
                    text = "not found";
                }
            }
            catch (Exception e) when (e is ArgumentException || e is JsonException || e is FormatException || e is KeyNotFoundException)
            {
                status = 400;
                text = e.Message;
            }
            Server.Log("http " + r.Url.PathAndQuery + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string Push(NameValueCollection q, string body)
        {
            Type type;
            if (!Codec.S2C.TryGetValue(uint.Parse(q["msg"] ?? ""), out type))
            {
                throw new ArgumentException("no S2C message " + q["msg"]);
            }
            MessageBase msg = body.Trim().Length > 0
                ? (MessageBase)JsonSerializer.Deserialize(body, type, mJson)
                : (MessageBase)Activator.CreateInstance(type);
            Apply(msg, q, "msg", "uin");
            List<Session> to = mServer.SessionsOf(int.Parse(q["uin"] ?? "0"));
            foreach (Session s in to)
            {
                s.Send(msg);
            }
            return "sent " + to.Count;
        }

        private string Set(NameValueCollection q, string body)
        {
            World w = mServer.World;
            string device = q["device"];
            Account a = device != null ? w.ByDevice(device) ?? w.Create(device) : w.ByUin(int.Parse(q["uin"] ?? "0"));
            if (a == null) throw new ArgumentException("no account " + q["uin"]);
            Apply(a, q, "device", "uin");
            return a.Uin.ToString();
        }

        /// <summary>Sets the public fields named in the query (case ignored) from their values.</summary>
        private static string Apply(object target, NameValueCollection query, params string[] skip)
        {
            foreach (string key in query.AllKeys.Where(k => k != null && !skip.Contains(k)))
            {
                FieldInfo f = target.GetType().GetField(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (f == null) throw new ArgumentException("no field " + key + " in " + target.GetType().Name);
                string value = query[key];
                f.SetValue(target, f.FieldType == typeof(string) ? value : JsonSerializer.Deserialize(value, f.FieldType, mJson));
            }
            return "ok";
        }
    }
}
