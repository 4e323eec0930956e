using System;

namespace Core.Countdown
{
    /// <summary> 一个倒计时: 剩余秒数每变化一次调用OnUpdate, 到0时调用OnEnd </summary>
    public class CountdownVo
    {
        public Action<CountdownVo> OnUpdate;
        public Action<CountdownVo> OnEnd;

        internal float EndTime;
        internal bool Started;

        /// <summary> 剩余秒数 </summary>
        public int OverTime { get; internal set; }
    }
}
