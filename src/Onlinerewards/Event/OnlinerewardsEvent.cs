using Core.Event;
using Core.Service;

namespace Onlinerewards.Event
{
    /// <summary>
    /// Listeners match events by these string values, so each value must stay distinct.
    /// </summary>
    public class OnlinerewardsEvent
    {
        /// <summary> 当有在线奖励领取成功,更新在线奖励数据的时候 发出此事件通知面板刷新 </summary>
        public const string RefreshItem = "OnlinerewardsEvent_RefreshItem";

        /// <summary> 当有在线奖励领取失败时 发出此事件通知面板刷新 </summary>
        public const string GetRewardsErr = "OnlinerewardsEvent_ResGetRewardsErr";

        /// <summary> 领取奖励事件 </summary>
        public const string GetRewards = "OnlinerewardsEvent_GetRewards";
    }
}
