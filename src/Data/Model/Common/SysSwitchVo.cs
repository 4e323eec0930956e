namespace Data.Model.Common
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 系统开关数据
    /// </summary>
    public class SysSwitchVo
    {

        /// <summary>
        /// 开关类型
        /// </summary>
        public Module.Common.Enums.SwitchType Type;

        /// <summary>
        /// 开关状态
        /// </summary>
        public Module.Common.Enums.SwitchState State;

        /// <summary>
        /// 当前开关状态
        /// </summary>
        public Module.Common.Enums.SwitchState CurState;

        /// <summary>
        /// 渠道
        /// </summary>
        public string Channel;


        /// <summary>
        /// Fields start at their defaults, so State is 0 and the first status of 0 reports no
        /// change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SysSwitchVo()
        {
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <returns>The data by info.</returns>
        /// <param name="info">Info.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetDataByInfo(Protocol.Common.SysSwitchInfo info)
        {
            // The cast keeps any numeric status, even one with no named SwitchState member.
            Module.Common.Enums.SwitchState tempState = (Module.Common.Enums.SwitchState)info.Status;
            // This must be compared before State is overwritten below, or the result would always
            // be false.
            bool isChanged = !(tempState == State);

            State = tempState;

            // Only State is updated here; Type, CurState and Channel keep their values.
            return isChanged;
        }
    }
}
