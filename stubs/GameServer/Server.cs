// Stand-in for the game server: the TCP side — connections, frames, and the dispatch of each request to its handler.
// A frame is an int32 little-endian length of what follows, a uint32 little-endian message id, then the body.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Core.Net;

namespace GameServer
{
    public sealed class Server
    {
        /// <summary>Every handler and every state access runs under this lock.</summary>
        public readonly object Lock = new object();
        public readonly World World = new World();
        public readonly List<Session> Sessions = new List<Session>();

        private readonly Dictionary<uint, MethodInfo> mHandlers = new Dictionary<uint, MethodInfo>();
        private readonly Handlers mTarget;
        private int mNextSessionId = 1;

        public Server()
        {
            mTarget = new Handlers(this);
            // A handler is any method of Handlers taking (Session, C2Sxxxxx): adding one is writing the method.
            foreach (MethodInfo m in typeof(Handlers).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != 2 || ps[0].ParameterType != typeof(Session) || !typeof(MessageBase).IsAssignableFrom(ps[1].ParameterType)) continue;
                uint id = ((MessageBase)Activator.CreateInstance(ps[1].ParameterType)).GetMsgId();
                mHandlers.Add(id, m);
            }
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static void Log(string line)
        {
            lock (typeof(Console))
            {
                Console.WriteLine(line);
            }
        }

        public async Task RunTcp(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log("tcp  127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                client.NoDelay = true;
                Session s;
                lock (Lock)
                {
                    s = new Session(this, mNextSessionId++, client);
                    Sessions.Add(s);
                }
                _ = Task.Run(s.Loop);
            }
        }

        /// <summary>The sessions of a logged-in account (all logged-in sessions for uin 0).</summary>
        public List<Session> SessionsOf(int uin)
        {
            return Sessions.Where(s => s.Account != null && (uin == 0 || s.Account.Uin == uin)).ToList();
        }

        public void Dispatch(Session s, uint msgId, byte[] frame, int offset, int count)
        {
            MethodInfo handler;
            if (!mHandlers.TryGetValue(msgId, out handler))
            {
                Log(s + " <- " + msgId + " (no handler)");
                return;
            }
            MessageBase msg;
            try
            {
                msg = Codec.Decode(msgId, frame, offset, count);
            }
            catch (Exception e) when (e is IOException || e is NotSupportedException)
            {
                Log(s + " <- " + msgId + " (bad body: " + e.Message + ")");
                return;
            }
            Log(s + " <- " + msgId);
            lock (Lock)
            {
                try
                {
                    handler.Invoke(mTarget, new object[] { s, msg });
                }
                catch (TargetInvocationException e)
                {
                    Log(s + " handler " + msgId + " failed: " + e.InnerException);
                }
            }
        }

        public void Remove(Session s)
        {
            lock (Lock)
            {
                mTarget.RoomOut(s);
                Sessions.Remove(s);
            }
        }
    }

    /// <summary>One client connection; Account is set once a login succeeds.</summary>
    public sealed class Session
    {
        public readonly int Id;
        public Account Account;
        private readonly Server mServer;
        private readonly TcpClient mClient;
        private readonly NetworkStream mStream;

        public Session(Server server, int id, TcpClient client)
        {
            mServer = server;
            Id = id;
            mClient = client;
            mStream = client.GetStream();
        }

        public override string ToString()
        {
            return "[" + Id + (Account != null ? " " + Account.Uin : "") + "]";
        }

        public async Task Loop()
        {
            Server.Log(this + " connected");
            byte[] head = new byte[4];
            try
            {
                while (true)
                {
                    await mStream.ReadExactlyAsync(head, 0, 4);
                    int length = BinaryPrimitives.ReadInt32LittleEndian(head);
                    if (length < 4 || length > 1 << 20) throw new InvalidDataException("bad frame length " + length);
                    byte[] frame = new byte[length];
                    await mStream.ReadExactlyAsync(frame, 0, length);
                    uint msgId = BinaryPrimitives.ReadUInt32LittleEndian(frame);
                    mServer.Dispatch(this, msgId, frame, 4, length - 4);
                }
            }
            catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException || e is InvalidDataException)
            {
                if (e is InvalidDataException) Server.Log(this + " " + e.Message);
            }
            Close();
            mServer.Remove(this);
            Server.Log(this + " closed");
        }

        public void Send(MessageBase msg)
        {
            byte[] body = Codec.Encode(msg);
            byte[] frame = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, 4 + body.Length);
            BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(frame, 4, 4), msg.GetMsgId());
            Buffer.BlockCopy(body, 0, frame, 8, body.Length);
            try
            {
                lock (mStream)
                {
                    mStream.Write(frame, 0, frame.Length);
                }
                Server.Log(this + " -> " + msg.GetMsgId());
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                Server.Log(this + " -> " + msg.GetMsgId() + " not sent: " + e.Message);
            }
        }

        public void Close()
        {
            mClient.Close();
        }
    }
}
