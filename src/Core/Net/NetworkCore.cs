using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Core.IO;

namespace Core.Net
{
    /// <summary>
    /// TCP连接: 后台线程连接, 发送和接收; 结果放入队列, 由主线程 (Network.Update) 取出.
    /// 帧格式: int32 (小端) 后续字节数, uint32 (小端) 消息号, 消息体 (PackMsg)
    /// </summary>
    public class NetworkCore
    {
        public enum NetworkState
        {
            Closed,
            Connecting,
            Connected,
        }

        /// <summary> 主线程取出的事件: 连接状态变化或收到的消息 </summary>
        public struct NetEvent
        {
            public bool IsState;
            public ConnectState State;
            public MessageBase Msg;
        }

        public const int HeadSize = 8;
        public const int MaxFrameSize = 4 * 1024 * 1024;
        public const int ConnectTimeoutMs = 5000;

        private readonly object mLock = new object();
        private readonly Queue<byte[]> mOutput = new Queue<byte[]>();
        private readonly ConcurrentQueue<NetEvent> mEvents = new ConcurrentQueue<NetEvent>();
        private readonly SemaphoreSlim mOutputSignal = new SemaphoreSlim(0);

        private TcpClient mClient;
        private NetworkStream mStream;
        private int mGeneration;
        private volatile NetworkState mState = NetworkState.Closed;
        private bool mOutputIsClear;

        public NetworkCore()
        {
            MaxOutputCount = int.MaxValue;
        }

        public NetworkState State
        {
            get { return mState; }
        }

        /// <summary> 发送队列的最大长度, 超过时清空队列并置 OutputIsClear </summary>
        public int MaxOutputCount { get; set; }

        /// <summary> 发送队列曾因超过 MaxOutputCount 被清空 </summary>
        public bool OutputIsClear
        {
            get { lock (mLock) return mOutputIsClear; }
        }

        public int OutputCount
        {
            get { lock (mLock) return mOutput.Count; }
        }

        /// <summary> 连接 "host:port"; 结果以 ConnectState 事件送出 </summary>
        public void Connect(string ipPort)
        {
            Close(false);

            int generation;
            lock (mLock)
            {
                generation = ++mGeneration;
                mOutput.Clear();
                mOutputIsClear = false;
                mState = NetworkState.Connecting;
            }

            string host;
            int port;
            if (!ParseIpPort(ipPort, out host, out port))
            {
                Fail(generation, ConnectState.Fail);
                return;
            }
            Task.Run(() => Run(generation, host, port));
        }

        /// <summary> 关闭连接, 送出 ConnectState.Close </summary>
        public void Close()
        {
            Close(true);
        }

        /// <summary> 清空未发送的数据 </summary>
        public void ClearBuffer()
        {
            lock (mLock)
            {
                mOutput.Clear();
                mOutputIsClear = false;
            }
        }

        public bool Send(MessageBase msg)
        {
            if (msg == null || mState != NetworkState.Connected) return false;

            byte[] frame = Pack(msg);
            lock (mLock)
            {
                if (mState != NetworkState.Connected) return false;
                mOutput.Enqueue(frame);
                if (mOutput.Count > MaxOutputCount)
                {
                    mOutput.Clear();
                    mOutputIsClear = true;
                    return false;
                }
            }
            mOutputSignal.Release();
            return true;
        }

        public bool TryGetEvent(out NetEvent evt)
        {
            return mEvents.TryDequeue(out evt);
        }

        public bool PeekEvent(out NetEvent evt)
        {
            return mEvents.TryPeek(out evt);
        }

        /// <summary> 一条消息的完整帧 </summary>
        public static byte[] Pack(MessageBase msg)
        {
            ByteArray bytes = new ByteArray(64);
            bytes.WriteI32(0);
            bytes.WriteU32(msg.GetMsgId());
            msg.PackMsg(bytes);
            bytes.SetI32(0, bytes.Length - 4);
            return bytes.ToArray();
        }

        /// <summary>
        /// 从 input 中取出所有完整帧并解码 (未注册的消息号和解码出错的消息跳过);
        /// 不完整的帧留在 input 中等下次数据
        /// </summary>
        public static void Unpack(ByteArray input, List<MessageBase> output)
        {
            while (input.Available >= 4)
            {
                int start = input.ReadPosition;
                int len = input.PeekI32(start);
                if (len < 4 || len > MaxFrameSize)
                {
                    throw new InvalidDataException("bad frame length " + len);
                }
                if (input.Available < 4 + len) break;

                uint msgId = 0;
                input.ReadPosition = start + 4;
                input.ReadU32(ref msgId);
                ByteArray body = new ByteArray(input.Buffer, start + HeadSize, len - 4);
                input.ReadPosition = start + 4 + len;

                MessageBase msg = MsgPool.Create(msgId);
                if (msg == null)
                {
                    UnityEngine.Debug.LogWarning("NetworkCore: unknown msg id " + msgId);
                    continue;
                }
                try
                {
                    msg.UnPackMsg(body);
                }
                catch (Exception e)
                {
                    // 帧边界完好, 只丢弃这条消息
                    UnityEngine.Debug.LogError("NetworkCore: bad msg " + msgId + ": " + e.Message);
                    continue;
                }
                output.Add(msg);
            }
            input.Compact();
        }

        public static bool ParseIpPort(string ipPort, out string host, out int port)
        {
            host = null;
            port = 0;
            if (string.IsNullOrEmpty(ipPort)) return false;
            int index = ipPort.LastIndexOf(':');
            if (index <= 0) return false;
            host = ipPort.Substring(0, index).Trim();
            return int.TryParse(ipPort.Substring(index + 1), out port) && port > 0 && port < 65536;
        }

        private void Close(bool notify)
        {
            TcpClient client;
            lock (mLock)
            {
                client = mClient;
                bool wasOpen = mState != NetworkState.Closed;
                mClient = null;
                mStream = null;
                mGeneration++;
                mOutput.Clear();
                mState = NetworkState.Closed;
                if (notify && wasOpen)
                {
                    mEvents.Enqueue(new NetEvent { IsState = true, State = ConnectState.Close });
                }
            }
            if (client != null)
            {
                client.Dispose();
            }
        }

        /// <summary> 后台连接失败或断开: 仅当仍是当前连接时送出状态 </summary>
        private void Fail(int generation, ConnectState state)
        {
            TcpClient client = null;
            lock (mLock)
            {
                if (generation != mGeneration) return;
                client = mClient;
                mClient = null;
                mStream = null;
                mGeneration++;
                mOutput.Clear();
                mState = NetworkState.Closed;
                mEvents.Enqueue(new NetEvent { IsState = true, State = state });
            }
            if (client != null)
            {
                client.Dispose();
            }
        }

        private async Task Run(int generation, string host, int port)
        {
            TcpClient client = new TcpClient();
            client.NoDelay = true;
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(ConnectTimeoutMs))
                {
                    await client.ConnectAsync(host, port, cts.Token);
                }
            }
            catch (Exception)
            {
                client.Dispose();
                Fail(generation, ConnectState.Fail);
                return;
            }

            NetworkStream stream = client.GetStream();
            lock (mLock)
            {
                if (generation != mGeneration)
                {
                    client.Dispose();
                    return;
                }
                mClient = client;
                mStream = stream;
                mState = NetworkState.Connected;
                mEvents.Enqueue(new NetEvent { IsState = true, State = ConnectState.Success });
            }

            Task sendTask = Task.Run(() => SendLoop(generation, stream));
            await ReceiveLoop(generation, stream);
            await sendTask;
        }

        private async Task ReceiveLoop(int generation, NetworkStream stream)
        {
            ByteArray input = new ByteArray(8192);
            byte[] buffer = new byte[8192];
            List<MessageBase> messages = new List<MessageBase>();
            try
            {
                while (true)
                {
                    int count = await stream.ReadAsync(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        Fail(generation, ConnectState.Close);
                        return;
                    }
                    input.WriteBytes(buffer, 0, count);
                    messages.Clear();
                    Unpack(input, messages);
                    if (generation != mGeneration) return;
                    for (int i = 0; i < messages.Count; i++)
                    {
                        mEvents.Enqueue(new NetEvent { Msg = messages[i] });
                    }
                }
            }
            catch (IOException)
            {
                Fail(generation, ConnectState.Close);
            }
            catch (ObjectDisposedException)
            {
                Fail(generation, ConnectState.Close);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("NetworkCore receive: " + e.Message);
                Fail(generation, ConnectState.Error);
            }
        }

        private async Task SendLoop(int generation, NetworkStream stream)
        {
            try
            {
                while (generation == mGeneration)
                {
                    await mOutputSignal.WaitAsync(200);
                    while (true)
                    {
                        byte[] frame;
                        lock (mLock)
                        {
                            if (generation != mGeneration || mOutput.Count == 0) break;
                            frame = mOutput.Dequeue();
                        }
                        await stream.WriteAsync(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception)
            {
                Fail(generation, ConnectState.Close);
            }
        }
    }
}
