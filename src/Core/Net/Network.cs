using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Module;
using Debug = UnityEngine.Debug;

namespace Core.Net
{
    /// <summary>
    /// 网络管理基类: 连接, 发送, 请求 (超时), 协议监听.
    /// 后台线程收到的连接状态和消息在主线程的 Update 中按顺序处理
    /// </summary>
    public class Network
    {
        private class MsgListener
        {
            public Delegate Key;
            /// <summary> 返回true表示监听者取消了派发 (CallbackVo.Cancel) </summary>
            public Func<MessageBase, bool> Invoke;
            public uint Level;
            public bool AutoRemove;
            public string Group;
            public bool Removed;
        }

        private class PendingRequest
        {
            public int MsgId;
            public double Deadline;
            public bool SendFailed;
            public Action<MessageBase> OnReply;
            public Action<string> OnFail;
        }

        private static readonly Stopwatch mClock = Stopwatch.StartNew();
        private static readonly Dictionary<Type, int> mMsgIds = new Dictionary<Type, int>();
        private static readonly List<Network> mPumped = new List<Network>();
        [ThreadStatic]
        private static bool mPumping;

        protected NetworkCore mNetworkCore;

        private readonly Dictionary<int, List<MsgListener>> mListeners = new Dictionary<int, List<MsgListener>>();
        private readonly List<PendingRequest> mRequests = new List<PendingRequest>();
        private bool mPause;

        public event Action<Network, ConnectState> EventConnect;

        public Network()
        {
            mNetworkCore = new NetworkCore();
        }

        #region State

        public bool Disposed { get; private set; }

        public bool Connected
        {
            get { return mNetworkCore.State == NetworkCore.NetworkState.Connected; }
        }

        public NetworkCore.NetworkState State
        {
            get { return mNetworkCore.State; }
        }

        /// <summary> 暂停时收到的消息保留, 恢复后再派发 </summary>
        public bool Pause
        {
            get { return mPause; }
            set { mPause = value; }
        }

        /// <summary> 秒, 真实时间 </summary>
        protected static double Now
        {
            get { return mClock.Elapsed.TotalSeconds; }
        }

        #endregion

        #region Connect

        public void Connect(string ipPort)
        {
            if (Disposed) return;
            mNetworkCore.Connect(ipPort);
        }

        public void Close()
        {
            mNetworkCore.Close();
        }

        protected virtual void OnConnect(ConnectState state)
        {
        }

        public void Dispose()
        {
            if (Disposed) return;
            Disposed = true;
            mNetworkCore.Close();
            mListeners.Clear();
            mRequests.Clear();
            EventConnect = null;
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }

        #endregion

        #region Send / Request

        public bool SendMsg(MessageBase msg)
        {
            if (Disposed || msg == null) return false;
            return mNetworkCore.Send(msg);
        }

        /// <summary> 发送请求, 第一条 responseMsgId 消息为回应 (CallbackVo.Data); 超时时 Data 为 ResponseVo </summary>
        public bool Request(MessageBase msg, int responseMsgId, Action<CallbackVo> callback, float timeout = 5)
        {
            string type = responseMsgId.ToString();
            return AddRequest(msg, responseMsgId, timeout,
                reply => callback(NewCallbackVo(type, reply)),
                error => callback(NewCallbackVo(type, NewTimeoutVo(error, null))));
        }

        /// <summary> 发送请求, 第一条 TMsg 消息为回应; 超时或未连接时 msg 为 null, ResponseVo.Timeout/HasError 为 true </summary>
        public bool Request<TMsg>(MessageBase msg, Action<TMsg, ResponseVo> callback, object attData = null, float timeout = 5)
            where TMsg : MessageBase
        {
            return AddRequest(msg, GetMsgId<TMsg>(), timeout,
                reply => callback((TMsg)reply, new ResponseVo { AttData = attData }),
                error => callback(null, NewTimeoutVo(error, attData)));
        }

        private bool AddRequest(MessageBase msg, int responseMsgId, float timeout,
            Action<MessageBase> onReply, Action<string> onFail)
        {
            if (Disposed) return false;
            bool sent = SendMsg(msg);
            mRequests.Add(new PendingRequest
            {
                MsgId = responseMsgId,
                Deadline = Now + timeout,
                SendFailed = !sent,
                OnReply = onReply,
                OnFail = onFail,
            });
            return sent;
        }

        private static ResponseVo NewTimeoutVo(string error, object attData)
        {
            return new ResponseVo { Timeout = true, HasError = true, ErrorInfo = error, AttData = attData };
        }

        #endregion

        #region Listener

        public bool AddMsgListener(int msgId, Action<CallbackVo> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false, string group = null)
        {
            if (listener == null) return false;
            string type = msgId.ToString();
            return AddListener(msgId, listener, msg =>
                {
                    CallbackVo vo = NewCallbackVo(type, msg, level, autoRemove, cancelable, group);
                    listener(vo);
                    return vo.Canceled;
                }, level, autoRemove, group);
        }

        public bool AddMsgListener<TMsg>(Action<CallbackVo> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false, string group = null)
            where TMsg : MessageBase
        {
            return AddMsgListener(GetMsgId<TMsg>(), listener, level, autoRemove, cancelable, group);
        }

        public bool AddMsgListener<TMsg>(Action<TMsg> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false, string group = null)
            where TMsg : MessageBase
        {
            if (listener == null) return false;
            return AddListener(GetMsgId<TMsg>(), listener, msg =>
                {
                    listener(msg as TMsg);
                    return false;
                }, level, autoRemove, group);
        }

        public bool RemoveMsgListener(int msgId, Action<CallbackVo> listener)
        {
            return RemoveListener(msgId, listener);
        }

        public bool RemoveMsgListener<TMsg>(Action<CallbackVo> listener)
            where TMsg : MessageBase
        {
            return RemoveListener(GetMsgId<TMsg>(), listener);
        }

        public bool RemoveMsgListener<TMsg>(Action<TMsg> listener)
            where TMsg : MessageBase
        {
            return RemoveListener(GetMsgId<TMsg>(), listener);
        }

        public void RemoveMsgListenerByGroup(string group)
        {
            if (group == null) return;
            foreach (List<MsgListener> list in mListeners.Values)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].Group == group)
                    {
                        list[i].Removed = true;
                        list.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary> 同一消息的监听按 level 从高到低调用, 同 level 按添加顺序; 同一回调只加一次;
        /// cancelable 的监听者调用 CallbackVo.Cancel() 后不再通知后面的监听者 </summary>
        private bool AddListener(int msgId, Delegate key, Func<MessageBase, bool> invoke, uint level, bool autoRemove, string group)
        {
            if (Disposed) return false;
            List<MsgListener> list;
            if (!mListeners.TryGetValue(msgId, out list))
            {
                list = new List<MsgListener>();
                mListeners.Add(msgId, list);
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Key.Equals(key)) return false;
            }
            int index = list.Count;
            while (index > 0 && list[index - 1].Level < level) index--;
            list.Insert(index, new MsgListener { Key = key, Invoke = invoke, Level = level, AutoRemove = autoRemove, Group = group });
            return true;
        }

        private bool RemoveListener(int msgId, Delegate key)
        {
            List<MsgListener> list;
            if (key == null || !mListeners.TryGetValue(msgId, out list)) return false;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Key.Equals(key))
                {
                    list[i].Removed = true;
                    list.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        private CallbackVo NewCallbackVo(string type, object data, uint level = 0, bool autoRemove = false,
            bool cancelable = false, string group = null)
        {
            return new CallbackVo(type, data, null, this, level, autoRemove, cancelable, null, group, int.MinValue);
        }

        /// <summary> TMsg 的消息号 (new TMsg().GetMsgId()) </summary>
        protected static int GetMsgId<TMsg>() where TMsg : MessageBase
        {
            lock (mMsgIds)
            {
                int id;
                if (!mMsgIds.TryGetValue(typeof(TMsg), out id))
                {
                    id = (int)((MessageBase)Activator.CreateInstance(typeof(TMsg))).GetMsgId();
                    mMsgIds.Add(typeof(TMsg), id);
                }
                return id;
            }
        }

        #endregion

        #region Update

        /// <summary> 主线程每帧调用: 连接状态, 消息派发, 请求超时; 并驱动 TcpRequest </summary>
        public virtual void Update()
        {
            if (!Disposed)
            {
                HandleEvents();
                if (!mPause)
                {
                    CheckRequests();
                }
            }

            if (!mPumping)
            {
                mPumping = true;
                try
                {
                    Network[] pumped;
                    lock (mPumped)
                    {
                        pumped = mPumped.ToArray();
                    }
                    for (int i = 0; i < pumped.Length; i++)
                    {
                        if (pumped[i] != this) pumped[i].Update();
                    }
                }
                finally
                {
                    mPumping = false;
                }
            }
        }

        /// <summary> 由其它 Network 的 Update 驱动 (无需挂到管理器) </summary>
        protected static void AddPumped(Network network)
        {
            lock (mPumped)
            {
                if (!mPumped.Contains(network)) mPumped.Add(network);
            }
        }

        protected static void RemovePumped(Network network)
        {
            lock (mPumped)
            {
                mPumped.Remove(network);
            }
        }

        private void HandleEvents()
        {
            NetworkCore.NetEvent evt;
            while (!Disposed && mNetworkCore.PeekEvent(out evt))
            {
                if (!evt.IsState && mPause) break;
                mNetworkCore.TryGetEvent(out evt);
                if (evt.IsState)
                {
                    HandleConnect(evt.State);
                }
                else
                {
                    Dispatch(evt.Msg);
                }
            }
        }

        private void HandleConnect(ConnectState state)
        {
            try
            {
                OnConnect(state);
                Action<Network, ConnectState> handler = EventConnect;
                if (handler != null) handler(this, state);
            }
            catch (Exception e)
            {
                Debug.LogError("Network OnConnect(" + state + "): " + e);
            }
        }

        private void Dispatch(MessageBase msg)
        {
            int msgId = (int)msg.GetMsgId();

            for (int i = 0; i < mRequests.Count; i++)
            {
                PendingRequest request = mRequests[i];
                if (request.MsgId == msgId && !request.SendFailed)
                {
                    mRequests.RemoveAt(i);
                    Invoke(request.OnReply, msg);
                    break;
                }
            }

            List<MsgListener> list;
            if (!mListeners.TryGetValue(msgId, out list) || list.Count == 0) return;
            MsgListener[] listeners = list.ToArray();
            for (int i = 0; i < listeners.Length; i++)
            {
                MsgListener listener = listeners[i];
                if (listener.Removed) continue;
                if (listener.AutoRemove)
                {
                    listener.Removed = true;
                    list.Remove(listener);
                }
                bool canceled = false;
                try
                {
                    canceled = listener.Invoke(msg);
                }
                catch (Exception e)
                {
                    Debug.LogError("Network listener " + msgId + ": " + e);
                }
                if (canceled) break;
            }
        }

        private void CheckRequests()
        {
            double now = Now;
            for (int i = 0; i < mRequests.Count; i++)
            {
                PendingRequest request = mRequests[i];
                if (request.SendFailed || now >= request.Deadline)
                {
                    mRequests.RemoveAt(i);
                    i--;
                    string error = request.SendFailed ? "网络未连接, 请求未发送: " + request.MsgId : "请求超时: " + request.MsgId;
                    Invoke(request.OnFail, error);
                }
            }
        }

        private static void Invoke<T>(Action<T> action, T arg)
        {
            try
            {
                action(arg);
            }
            catch (Exception e)
            {
                Debug.LogError("Network callback: " + e);
            }
        }

        #endregion
    }
}
