/*
 * Keeps the server link alive with a request/reply heartbeat. Once Enabled and while connected,
 * Update sends C2S10003 every Interval seconds. The S2C10003 reply both sets the server time and
 * marks that round trip as answered. If the next send is due and no reply has arrived, the
 * connection is closed. Initialize must run first so the reply handler and the close listener are
 * registered. Reset is shared by enabling, resuming, closing and disposing to start a fresh cycle.
 */
using Core;
using Core.Net;
using Protocol.Authorize;
using UnityEngine;

namespace Managers
{
    // 心跳包管理器 请确保服务器 登录 成功在打开心跳管理器
    public class HeartbeatMgr : Singleton<HeartbeatMgr>, IDisposer,IManager
    {
        /// <summary>
        /// Seconds between sends, and also how long a reply may take: a send at 100 schedules the
        /// next send at 110, and with no reply by then Update closes the link.
        /// </summary>
        public const float Interval = 10f;

        private float mNextSendTime = 0;
        /// <summary>
        /// True when the last heartbeat was answered; it starts true so the first due Update sends
        /// instead of timing out.
        /// </summary>
        private bool mRevHeart = true;
        private bool mEnabled = false;
        private bool mPause = false;

        public bool Enabled
        {
            get
            {
                return mEnabled;
            }

            set
            {
                // Reset runs only on the off-to-on change, so the first enabled Update sends at
                // once.
                if (mEnabled != value)
                {
                    if (mEnabled == false)
                    {
                        Reset();
                    }
                    mEnabled = value;
                }
            }
        }

        public void Initialize(MonoBehaviour mb)
        {
            NetMgr.Inst.AddMsgListener<S2C10003>(HeartbeatHandler);

            Reset();
            NetMgr.Inst.EventConnect += OnEventConnect;
        }

        private void OnEventConnect(Network network, ConnectState connectState)
        {
            if (connectState == ConnectState.Close)
            {
                Reset();
            }
        }

        private void HeartbeatHandler(S2C10003 msg)
        {
            Core.Utils.ServerTimeUtil.SetServerTime((uint)msg.Time);
            mRevHeart = true;
        }

        //暂停
        public bool Pause
        {
            get
            {
                return mPause;
            }
            set
            {
                if (mPause != value)
                {
                    mPause = value;
                    if(value == true)
                    {
                        //发送暂停
                        NetMgr.Inst.SendMsg(new C2S10004());
                    }
                    else
                    {
                        //发送暂停解除
                        NetMgr.Inst.SendMsg(new C2S10005());
                        // Resetting on resume sends a heartbeat immediately, so the unanswered
                        // time spent paused does not count as a timeout.
                        Reset();
                    }
                }
            }
        }

        private void Reset()
        {
            mRevHeart = true;
            mNextSendTime = 0;
        }

        public void Update()
        {
            if (mEnabled == false || mPause)
            {
                return;
            }

            var msg = NetMgr.Inst;
            if (msg == null || msg.Disposed)
            {
                return;
            }

            if (msg.Connected == false)
            {
                return;
            }

            if (Time.realtimeSinceStartup >= mNextSendTime)
            {
                if (mRevHeart)
                {
                    mRevHeart = false;
                    msg.SendMsg(new C2S10003());
                    mNextSendTime = Time.realtimeSinceStartup + Interval; //每10秒发给服务器一次
                }
                else
                {
                    Reset();
                    msg.Close();
                    Debug.LogWarning("心跳包超时，关闭连接");
                }
            }
        }

        protected override void OnDispose()
        {
            Reset();
        }
    }
}
