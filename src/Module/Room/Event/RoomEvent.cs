namespace Module.Room.Event
{
    /// <summary>
    /// Event names for the room module. Each value is "RoomEvent_" followed by the member's own
    /// name, which keeps each value unique within this class and separate from keys with other
    /// prefixes. New entries should follow the same pattern, since two constants with equal strings
    /// cannot be told apart by anything keyed on the value. Because these are const, their values
    /// are copied into any assembly that uses them, so changing one needs those callers recompiled.
    /// </summary>
    public class RoomEvent
    {
        /// <summary>
        /// 请求房间在线玩家数量
        /// </summary>
        public const string ReqRoomOnlinePlayerCount = "RoomEvent_ReqRoomOnlinePlayerCount";
        /// <summary>
        /// 完成新手教程
        /// </summary>
        public const string FinishGuide = "RoomEvent_FinishGuide";
        /// <summary>
        /// 发送喇叭文件到房间
        /// </summary>
        public const string ReqSendHornText = "RoomEvent_ReqSendHornText";
        /// <summary>
        /// 过场动画完成
        /// </summary>
        public const string CutSceneFinish = "RoomEvent_CutSceneFinish";
        /// <summary>
        /// 更新在线人数
        /// </summary>
        public const string UpdateOnlineCount = "RoomEvent_UpdateOnlineCount";
        /// <summary>
        /// 设置过场动画
        /// </summary>
        public const string SetCutScene = "RoomEvent_SetCutScene";
        /// <summary>
        /// 断开与GameServer的连接
        /// </summary>
        public const string PopLoginException = "RoomEvent_PopLoginException";
        /// <summary>
        /// 关闭HornInputPanel
        /// </summary>
        public const string CloseHornInputTextPanel = "RoomEvent_CloseHornInputTextPanel";
        /// <summary>
        /// 喇叭发送失败
        /// </summary>
        public const string HornTextError = "RoomEvent_HornTextError";
        /// <summary>
        /// 喇叭发送成功
        /// </summary>
        public const string HornTextSucceed = "RoomEvent_HornTextSucceed";

        /// <summary>
        /// 请求大赢豪基础信息
        /// </summary>
        public const string RequestDjsBaseInfo = "RoomEvent_RequestDjsBaseInfo";

        /// <summary>
        /// 请求冠军列表
        /// </summary>
        public const string RequestWeekChampions = "RoomEvent_RequestWeekChampions";

        /// <summary>
        /// 刷新大赢豪信息
        /// </summary>
        public const string RefreshDjsBaseInfo = "RoomEvent_RefreshDjsBaseInfo";

        /// <summary>
        /// 刷新大赢豪每日奖励信息
        /// </summary>
        public const string RefreshDjsDailyReward = "RoomEvent_RefreshDjsDailyReward";
		
        /// <summary>
        /// 刷新大赢豪每周奖励信息
        /// </summary>
        public const string RefreshDjsWeekReward = "RoomEvent_RefreshDjsWeekReward";
		

        /// <summary>
        /// 刷新大赢豪自己的排名信息
        /// </summary>
        public const string RefreshSelfRankingInfo = "RoomEvent_RefreshSelfRankingInfo";
        /// <summary>
        /// 刷新大赢豪排名信息
        /// </summary>
        public const string RefreshRankingInfo = "RoomEvent_RefreshRankingInfo";
        /// <summary>
        /// 刷新大赢豪个人信息的开启和结束的时间戳
        /// </summary>
        public const string RefreshDjsTime = "RoomEvent_RefreshDjsTime";
    }
}
