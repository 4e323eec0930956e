/*
 * Manages the game server connection on top of Network. It picks the server address, opens the
 * link, and queues messages sent through SendMsg2 while disconnected, replaying them once a
 * connection succeeds. On a failed or dropped connection, OnConnect shows a message box or returns
 * to the menu, clears login state and turns off HeartbeatMgr. Update also handles long stalls
 * between calls, and the outgoing buffer is capped, with StopCheckAfkAndBuff lifting both limits.
 * Initialize registers all protocol messages and sets the buffer cap and timing baseline before
 * Update runs.
 */
using Core;
using Core.Net;
using Helpers;
using UnityEngine;
using Core.Utils;

namespace Managers
{
    public class NetMgr : Network, IDisposer,IManager
    {
        #region const

        public const string ExternalIp = "game.example:10080";

        public const string TestIp = "203.0.113.10:10080";

        /// <summary>
        /// When not null and no SDK address is found, GetSerIp returns this instead of ExternalIp.
        /// </summary>
        public static string SecondIp = null;
        #endregion

        #region Static Members

        private static NetMgr mInst = null;

        public static NetMgr Inst
        {
            get
            {
                // Created lazily on first access; OnDispose clears it, so the next access builds a
                // new instance.
                if (mInst == null) mInst = new NetMgr();
                return mInst;
            }
        }

        #endregion

        /// <summary>
        /// Messages queued by SendMsg2 while disconnected, in send order; flushed on a successful
        /// connect and emptied on a drop.
        /// </summary>
        private readonly System.Collections.Generic.List<MessageBase> mCacheMsg = new System.Collections.Generic.List<MessageBase>();

        public bool Enabled { get; set; }

        public void Initialize(MonoBehaviour mb)
        {
            Protocol.MsgTable.RegistAllMsg();
            AfkEnable = true;
            // Baseline for the gap measured in Update, so the first frame does not count the whole
            // time since startup as a stall.
            mLastUpdateTime = Time.realtimeSinceStartup;
            this.MaxOutputCount = 300;
        }

        /// <summary>
        /// 控制发送数据缓存量
        /// </summary>
        public int MaxOutputCount
        {
            get
            {
                return mNetworkCore.MaxOutputCount;
            }
            set
            {
                // Kept separately so StopCheckAfkAndBuff(false) can restore the cap after the
                // core's limit was raised to int.MaxValue.
                mMaxOutputCount = value;
                mNetworkCore.MaxOutputCount = value;
            }
        }

        float mAfkTimeMax;
        float mLastUpdateTime;
        int mMaxOutputCount;//最大缓存量

        /// <summary>
        /// 防止挂机断开连接
        /// </summary>
        public bool AfkEnable
        {
            get
            {
                // When disabled the limit is float.MaxValue, so the difference is huge and this
                // reads false.
                return mAfkTimeMax - GlobalConstants.afkTimeMax < 0.1;
            }
            set
            {
                mAfkTimeMax = value == false ? float.MaxValue : GlobalConstants.afkTimeMax;
            }
        }

        /// <summary>
        /// 屏蔽自动退出 必须值对称调用
        /// </summary>
        /// <param name="value"></param>
        public void StopCheckAfkAndBuff(bool value)
        {
            if (value == true)
            {
                AfkEnable = false;
                // Calls do not nest: two true calls followed by one false call restore both
                // limits.
                mNetworkCore.MaxOutputCount = int.MaxValue;
            }
            else
            {
                AfkEnable = true;
                mNetworkCore.MaxOutputCount = mMaxOutputCount;
            }
        }

        public static string GetSerIp()
        {
            string ip ;
            // Priority: the SDK's LOGINSERVERIP metadata when the SDK is in use and the value is
            // non-empty, then SecondIp, then ExternalIp.
            if (MonSingleton<TypeSDKModule>.Inst.UseSDK && !string.IsNullOrEmpty(ip = U3DTypeSDK.Instance.GetMetaData("LOGINSERVERIP")))
            {
                Debug.Log("AndroidManifest_Meta_data_ServerIP = " + ip);
                return ip;
            }

            if (SecondIp != null)
            {//先用备用的
                return SecondIp;
            }
            return ExternalIp;
        }

        public static string GetApiUrl(string apiPath = "", bool addRandom = true)
        {
            string ip = GetSerIp();
            if (!string.IsNullOrEmpty(ip))
            {
                var array = ip.Split(':');
                if (array.Length >= 2)
                {
                    string host = array[0];
                    int post = 10080;
                    int.TryParse(array[1], out post);
                    // The HTTP API is one port above the socket port, so host:10080 gives port
                    // 10081; if the port text fails to parse, TryParse leaves 0 and the port
                    // becomes 1.
                    post++;

                    if (apiPath.Length > 0 && (apiPath[0] == '/' || apiPath[0] == '\\'))
                    {
                        apiPath = apiPath.Substring(1);
                    }

                    string result = string.Empty;
                    if (addRandom)
                    {
                        //增加随机值， 防止浏览器出现缓存现象
                        result = string.Format("http://{0}:{1}/{2}?r={3}", host, post, apiPath, UnityEngine.Random.value);
                    }
                    else
                    {
                        result = string.Format("http://{0}:{1}/{2}", host, post, apiPath);
                    }

                    Debug.Log("GetApiUrl: " + result);
                    return result;
                }
            }
            // With no usable host:port pair, the path is returned unchanged.
            return apiPath;
        }
        public void Connect()
        {
            string connectSerIp = GetSerIp();

            Debug.Log("Connect server: " + connectSerIp);
            Connect(connectSerIp);
        }

        #region Protected Methods
        public override void Update()
        {
            float realtimePass = Time.realtimeSinceStartup - mLastUpdateTime;
            mLastUpdateTime = Time.realtimeSinceStartup;

            // realtimePass is the real time between two Update calls, so a long stall can exceed
            // mAfkTimeMax only while AfkEnable is on.
            if (mNetworkCore.OutputIsClear || realtimePass > mAfkTimeMax)
            {
                if (MonSingleton<EndlessMgr>.IsExist()) //无尽之逆战模式
                {
                    Debug.LogError("(mNetworkCore.OutputIsClear:" + mNetworkCore.OutputIsClear);
                    mNetworkCore.ClearBuffer();
                    MonSingleton<EndlessMgr>.Inst.DoClearBattle = true;
                }
            }

            base.Update(); //处理请求消息列表 和 解析消息
        }


        protected override void OnDispose()
        {
            base.OnDispose();
            mInst = null;
        }

        public bool SendMsg2(MessageBase msg)
        {
            if (Connected == false)
            {
                mCacheMsg.Add(msg);
                // Reports success for a queued message even though nothing has been sent yet.
                return true;
            }
            return this.SendMsg(msg);
        }

        public void ClearCacheMsg()
        {
            mCacheMsg.Clear();
        }

        protected override void OnConnect(ConnectState state)

        {

            switch (state)
            {
                case ConnectState.Success:
                    int i = 0;
                    // Snapshot, then clear, so each replayed message is sent once and the queue is
                    // empty afterwards.
                    var array = mCacheMsg.ToArray();
                    ClearCacheMsg();
                    for (; i < array.Length; i++)
                    {
                        SendMsg(array[i]);
                    }
                    mLastConnect = true;
                    AutoRelogin = false;
                    break;
                default:
                    // No success since the last drop means this attempt failed to connect, shown
                    // as server maintenance.
                    if (mLastConnect == false)
                    {
                        TipsHelper.ShowMsgbox("服务器正在维护，请稍后再试！", 0, 0);
                    }
                    else
                    {
                        string tips = DisconnectTips;
                        // Cleared after reading, so a later drop without Close(info) falls into
                        // the empty case.
                        DisconnectTips = string.Empty;
                        ClearCacheMsg();

                        GameMgr.clientLogin = false;
                        Singleton<GlobalClient>.Inst.canShoot = false;
                        GlobalFunctions.Log("user: " + GameMgr.userID + " | " + GameMgr.userName + " logout!");

                        // Empty shows the unstable-network box, null loads the Menu scene, and
                        // otherwise the stored text is shown, with 15 passed when AutoRelogin is
                        // set.
                        if (string.Empty == tips)
                        {
                            TipsHelper.ShowMsgbox("网络不稳定，可尝试重新登陆");
                        }
                        else if (tips == null)
                        {
                            GameMgr.LoadScene("Menu");
                        }
                        else if (AutoRelogin)
                        {
                            TipsHelper.ShowMsgbox(tips, 15);
                        }
                        else
                        {
                            TipsHelper.ShowMsgbox(tips);
                        }
                    }

                    mLastConnect = false;
                    // Clearing mCloseing lets Close(info) act again after this disconnect.
                    mCloseing = false;
                    AutoRelogin = false;
                    // The heartbeat stays off until it is enabled again, so it cannot time out on
                    // a closed link.
                    Singleton<HeartbeatMgr>.Inst.Enabled = false;
                    break;
            }
        }

        bool mLastConnect;

        #endregion

        public void Close(string info)
        {
            Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.LogoutSdk();

            // Only a logged-in client closes, and mCloseing makes repeated calls before the
            // disconnect callback do nothing; LogoutSdk runs in every case.
            if (GameMgr.clientLogin && mCloseing == false)
            {
                mCloseing = true;
                DisconnectTips = info;
                mNetworkCore.Close();
                Debug.Log("主动断开连接: " + info);
            }
        }

        bool mCloseing;
        public string DisconnectTips;
        public bool AutoRelogin;
    }
}
