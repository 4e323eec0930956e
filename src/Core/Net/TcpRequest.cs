using System;

namespace Core.Net
{
    /// <summary>
    /// 一次性请求: 单独建立连接, 发送 msg, 等待第一条 TRsp 后回调并关闭.
    /// 回调在主线程中由其它 Network (NetMgr) 的 Update 驱动; 连接失败或超时时 msg 为 null, ResponseVo.HasError 为 true
    /// </summary>
    public class TcpRequest<TRsp> : Network where TRsp : MessageBase
    {
        public const float DefaultTimeout = 5f;

        private readonly MessageBase mMsg;
        private readonly float mTimeout;
        private Action<TRsp, ResponseVo> mCallback;

        public TcpRequest(string ipPort, MessageBase msg, Action<TRsp, ResponseVo> callback, float timeout = DefaultTimeout)
        {
            mMsg = msg;
            mCallback = callback;
            mTimeout = timeout;
            AddPumped(this);
            Connect(ipPort);
        }

        protected override void OnConnect(ConnectState state)
        {
            if (mCallback == null) return;
            if (state == ConnectState.Success)
            {
                Request<TRsp>(mMsg, OnResponse, null, mTimeout);
            }
            else
            {
                Finish(null, "连接失败: " + state);
            }
        }

        private void OnResponse(TRsp msg, ResponseVo vo)
        {
            Finish(msg, vo.HasError ? vo.ErrorInfo : null);
        }

        private void Finish(TRsp msg, string error)
        {
            Action<TRsp, ResponseVo> callback = mCallback;
            mCallback = null;
            RemovePumped(this);
            Dispose();
            if (callback == null) return;

            ResponseVo vo = new ResponseVo();
            if (error != null)
            {
                vo.Timeout = true;
                vo.HasError = true;
                vo.ErrorInfo = error;
            }
            callback(msg, vo);
        }
    }
}
