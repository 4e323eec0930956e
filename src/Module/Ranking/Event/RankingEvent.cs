namespace Module.Ranking.Event
{
    /// <summary>
    /// 排行榜的事件
    /// </summary>
    public class RankingEvent
    {
        /// <summary>
        /// 填充排行榜的面板UI项
        /// </summary>
        public const string FillRankingPanel = "RankingEvent_FillRankingPanel";
        /// <summary>
        /// 刷新排行榜
        /// </summary>
        public const string RefreshRankingPanel = "RankingEvent_RefreshRankingPanel";
        /// <summary>
        /// 领取排行榜的奖励
        /// </summary>
        public const string RequestGetAdward = "RankingEvent_RequestGetAdward";
        /// <summary>
        /// 领取成功，刷新UI
        /// </summary>
        public const string GetAwardsSuccess = "RankingEvent_GetAwardsSuccess";
        /// <summary>
        /// 判断是否是最后一页
        /// </summary>
        public const string IsTheLastPage = "RankingEvent_IsTheLastPage";
        /// <summary>
        /// 请求对应到排行榜的排行信息
        /// </summary>
        public const string RequestRankType = "RankingEvent_RequestRankType";
        /// <summary>
        /// 请求排行榜上一页还是下一页
        /// </summary>
        public const string RequestNextRanking = "RankingEvent_RequestNextRanking";
    }
}
