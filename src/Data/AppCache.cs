namespace Data
{
    /// <summary>
    /// 缓存接口
    /// </summary>
    public interface ICache
    {
        void Reset();
    }

    /// <summary>
    /// 缓存入口：每个缓存单例一个属性
    /// </summary>
    public static class AppCache
    {
        public static Model.Activities.ActivitiesCache ActivitiesCache { get { return Model.Activities.ActivitiesCache.Inst; } }

        public static Model.Battle.BattleCache BattleCache { get { return Model.Battle.BattleCache.Inst; } }

        /// <summary>
        /// 跑马灯缓存（调用处的拼写）
        /// </summary>
        public static Model.Broadcast.BroadcastCache BroadcatCache { get { return Model.Broadcast.BroadcastCache.Inst; } }

        public static Model.Buy.BuyCache BuyCache { get { return Model.Buy.BuyCache.Inst; } }

        public static Model.Common.CommonCache CommonCache { get { return Model.Common.CommonCache.Inst; } }

        public static Model.DailyTask.DailyTaskCache DailyTaskCache { get { return Model.DailyTask.DailyTaskCache.Inst; } }

        public static Model.GemMall.GemMallCache GemMallCache { get { return Model.GemMall.GemMallCache.Inst; } }

        public static Model.Landingactivitie.GiftCache GiftCache { get { return Model.Landingactivitie.GiftCache.Inst; } }

        public static Model.Guide.GuideCache GuideCache { get { return Model.Guide.GuideCache.Inst; } }

        public static Model.Item.ItemCache ItemCache { get { return Model.Item.ItemCache.Inst; } }

        public static Model.Mail.MailCache MailCache { get { return Model.Mail.MailCache.Inst; } }

        public static Model.OnlineRewards.OnlineRewardsCache OnlineRewardsCache { get { return Model.OnlineRewards.OnlineRewardsCache.Inst; } }

        public static Model.Ranking.RankingCache RankingCache { get { return Model.Ranking.RankingCache.Inst; } }

        public static Model.User.UserCache UserCache { get { return Model.User.UserCache.Inst; } }

        public static Model.Vip.VipCache VipCache { get { return Model.Vip.VipCache.Inst; } }

        public static Model.Warhead.WarheadCache WarheadCache { get { return Model.Warhead.WarheadCache.Inst; } }

        /// <summary>
        /// 重置所有缓存（断线回到主菜单时）
        /// </summary>
        public static void Reset()
        {
            ICache[] caches =
            {
                ActivitiesCache, BattleCache, BroadcatCache, BuyCache, CommonCache, DailyTaskCache, GemMallCache,
                GiftCache, GuideCache, ItemCache, MailCache, OnlineRewardsCache, RankingCache, UserCache, VipCache,
                WarheadCache, Model.Notice.NoticeCache.Inst
            };
            for (int i = 0; i < caches.Length; i++)
            {
                caches[i].Reset();
            }
        }
    }
}
