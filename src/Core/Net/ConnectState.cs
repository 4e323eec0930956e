namespace Core.Net
{
    public enum ConnectState
    {
        /// <summary> 连接成功 </summary>
        Success,
        /// <summary> 连接断开 (本端关闭或对端关闭) </summary>
        Close,
        /// <summary> 连接失败 (地址错误, 拒绝, 超时) </summary>
        Fail,
        /// <summary> 收发出错 (数据错误, 网络异常) </summary>
        Error,
    }
}
