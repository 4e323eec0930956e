namespace Core.Net
{
    /// <summary>
    /// 请求的结果. 值类型, default(ResponseVo) 即无错误
    /// </summary>
    public struct ResponseVo
    {
        /// <summary> 超时未收到回应 </summary>
        public bool Timeout;

        /// <summary> 超时或网络错误 </summary>
        public bool HasError;

        public string ErrorInfo;

        /// <summary> 请求时传入的附加数据 (调用方按int比较和转换) </summary>
        public dynamic AttData;
    }
}
