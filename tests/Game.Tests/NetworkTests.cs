using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Core.IO;
using Core.Module;
using Core.Net;
using Protocol.Authorize;
using Protocol.Vip;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests : IDisposable
    {
        private class TestNet : Network
        {
            public readonly List<ConnectState> States = new List<ConnectState>();

            protected override void OnConnect(ConnectState state)
            {
                States.Add(state);
            }
        }

        private readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly TestNet mNet = new TestNet();
        private TcpClient mServer;

        public NetworkTests()
        {
            Protocol.MsgTable.RegistAllMsg();
            mListener.Start();
        }

        public void Dispose()
        {
            mNet.Dispose();
            mServer?.Dispose();
            mListener.Stop();
        }

        private string Address
        {
            get { return "127.0.0.1:" + ((IPEndPoint)mListener.LocalEndpoint).Port; }
        }

        /// <summary> Update() in a loop with short sleeps until done, at most 5 s </summary>
        private static bool Pump(Network net, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < 5)
            {
                net.Update();
                Thread.Sleep(5);
            }
            return done();
        }

        private NetworkStream ConnectServer()
        {
            mNet.Connect(Address);
            Task<TcpClient> accept = mListener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            mServer = accept.Result;
            Assert.True(Pump(mNet, () => mNet.States.Count > 0));
            Assert.Equal(ConnectState.Success, mNet.States[0]);
            Assert.True(mNet.Connected);
            return mServer.GetStream();
        }

        /// <summary> a frame with one int body: int32 length, uint32 id, int32 value </summary>
        private static byte[] Frame(uint msgId, int value)
        {
            ByteArray bytes = new ByteArray();
            bytes.WriteI32(8);
            bytes.WriteU32(msgId);
            bytes.WriteI32(value);
            return bytes.ToArray();
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            stream.ReadTimeout = 5000;
            stream.ReadExactly(data, 0, count);
            return data;
        }

        [Fact]
        public void SplitAndJoinedFrames_ReachTheirListeners_AndSendIsFramed()
        {
            NetworkStream stream = ConnectServer();
            List<string> got = new List<string>();
            mNet.AddMsgListener<S2C10003>((S2C10003 msg) => got.Add("hb " + msg.Time));
            mNet.AddMsgListener<S2C10001>((CallbackVo vo) => got.Add("sid " + ((S2C10001)vo.Data).Errcode));

            byte[] first = Frame(10003, 77);
            stream.Write(first, 0, 5);                      // a frame split over two reads
            stream.Flush();
            Thread.Sleep(50);
            stream.Write(first, 5, first.Length - 5);
            byte[] two = new byte[24];                      // two frames in one read
            Frame(10001, 5).CopyTo(two, 0);
            Frame(10003, 88).CopyTo(two, 12);
            stream.Write(two, 0, two.Length);

            Assert.True(Pump(mNet, () => got.Count == 3));
            Assert.Equal(new[] { "hb 77", "sid 5", "hb 88" }, got);

            Assert.True(mNet.SendMsg(new Protocol.Share.C2S11000 { Id = 9 }));
            Assert.Equal(Frame(11000, 9), ReadExactly(stream, 12));
        }

        [Fact]
        public void Request_WithReply_GetsIt_AndWithoutReply_EndsInTimeout()
        {
            NetworkStream stream = ConnectServer();
            S2C10503 reply = null;
            ResponseVo? timeoutVo = null;
            mNet.Request<S2C10503>(new C2S10503(), (msg, vo) => reply = msg);
            mNet.Request<S2C10501>(new C2S10501(), (msg, vo) => { Assert.Null(msg); timeoutVo = vo; }, 1003, 0.3f);

            Assert.Equal(new byte[] { 4, 0, 0, 0, 0x07, 0x29, 0, 0 }, ReadExactly(stream, 8));   // C2S10503
            byte[] gold = Frame(10503, 5000);
            stream.Write(gold, 0, gold.Length);

            Assert.True(Pump(mNet, () => reply != null && timeoutVo != null));
            Assert.Equal(5000, reply.Gold);
            Assert.True(timeoutVo.Value.Timeout);
            Assert.True(timeoutVo.Value.HasError);
            Assert.True(timeoutVo.Value.AttData == 1003);

            // TcpRequest: its own connection, first S2C10009 is the reply, called back from mNet.Update()
            S2C10009 tcpReply = null;
            new TcpRequest<S2C10009>(Address, new C2S10009 { PhoneNum = "138", Source = 1 }, (msg, vo) => tcpReply = msg);
            Task<TcpClient> accept = mListener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            using (TcpClient other = accept.Result)
            {
                NetworkStream otherStream = other.GetStream();
                Assert.True(Pump(mNet, () => other.Available >= 19));       // sent once connected
                Assert.Equal(15, BitConverter.ToInt32(ReadExactly(otherStream, 19), 0));   // id, "138", Source
                byte[] result = Frame(10009, 0);
                otherStream.Write(result, 0, result.Length);
                Assert.True(Pump(mNet, () => tcpReply != null));
            }
            Assert.Equal(0, tcpReply.Result);
        }

        [Fact]
        public void LostOrRefusedConnection_ReachesOnConnectWithFailure()
        {
            ConnectServer();
            List<ConnectState> events = new List<ConnectState>();
            mNet.EventConnect += (net, state) => events.Add(state);
            mServer.Close();                                // the server drops the connection
            Assert.True(Pump(mNet, () => mNet.States.Count == 2));
            Assert.Equal(ConnectState.Close, mNet.States[1]);
            Assert.Equal(new[] { ConnectState.Close }, events);
            Assert.False(mNet.Connected);

            mListener.Stop();                               // nothing listens now: connect refused
            mNet.Connect(Address);
            Assert.True(Pump(mNet, () => mNet.States.Count == 3));
            Assert.Equal(ConnectState.Fail, mNet.States[2]);
            Assert.Equal(NetworkCore.NetworkState.Closed, mNet.State);

            // a one-shot TcpRequest to the dead address calls back with an error through another Network's Update
            ResponseVo? vo = null;
            new TcpRequest<S2C10009>(Address, new C2S10009 { PhoneNum = "13800000000" }, (msg, rsp) => vo = rsp);
            Assert.True(Pump(mNet, () => vo != null));
            Assert.True(vo.Value.HasError);
        }
    }
}
