// Stand-in for the game server: the activities' answers — daily tasks and their rewards, online rewards, the landing
// activity (sign-in days and gifts) and the rank lists with their ladder rewards, from the account's state.
// A claim that the state doesn't allow (too early, already claimed) gets no answer.
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol.Activity;
using Protocol.Common;
using Protocol.Rank;
using Protocol.Task;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // ---------------------------------------------------------------- daily tasks

        private List<DailyInfo> DailyTasksOf(Account a)
        {
            if (a.DailyTasks == null)
            {
                a.DailyTasks = World.Config.DailyTasks.Select(c => new DailyInfo
                {
                    Id = c.Id,
                    State = 0,
                    Progress = c.Targets.Select(t => new UserTaskInfo { Id = t, Progress = 0 }).ToList(),
                }).ToList();
            }
            return a.DailyTasks;
        }

        private void OnDailyTasks(Session s, C2S10300 m)
        {
            Account a = s.Account;
            if (a == null) return;
            s.Send(new S2C10300
            {
                Time = World.Config.DailyTaskSeconds,
                DailyList = DailyTasksOf(a),
                DailyAwardCfg = World.Config.DailyTasks.Select(c => new DailyAwardCfg
                {
                    DailyId = c.Id,
                    AwardInfo = new List<CurrencyInfo> { new CurrencyInfo { Type = 1, Count = c.Gold }, new CurrencyInfo { Type = 2, Count = c.Gem } },
                }).ToList(),
            });
        }

        private void OnDailyAward(Session s, C2S10303 m)
        {
            Account a = s.Account;
            if (a == null) return;
            DailyInfo task = DailyTasksOf(a).FirstOrDefault(t => t.Id == m.TaskId);
            DailyTaskCfg cfg = World.Config.DailyTasks.FirstOrDefault(c => c.Id == m.TaskId);
            if (task == null || cfg == null || task.State != 1)
            {
                Server.Log(s + " daily task " + m.TaskId + " not claimable (state " + (task == null ? -1 : task.State) + ")");
                return;
            }
            task.State = 2;
            a.Gold += cfg.Gold;
            a.Gem += cfg.Gem;
            s.Send(new S2C10303 { Gold = a.Gold, Gem = a.Gem, Rank = a.Rank, ItemRewards = new List<ItemInfo>() });
        }

        // ---------------------------------------------------------------- online rewards

        /// <summary>Seconds until the current online reward is due (its timer starts when first asked), -1 when all are taken.</summary>
        private int OnlineAwardLeft(Account a)
        {
            List<OnlineAwardCfg> list = World.Config.OnlineAwards;
            if (a.OnlineAwardIndex >= list.Count) return -1;
            if (a.OnlineAwardAt == 0) a.OnlineAwardAt = Server.Now() + list[a.OnlineAwardIndex].Minute * 60;
            return Math.Max(0, a.OnlineAwardAt - Server.Now());
        }

        private void OnOnlineRewards(Session s, C2S10708 m)
        {
            Account a = s.Account;
            if (a == null) return;
            List<OnlineAwardCfg> list = World.Config.OnlineAwards;
            s.Send(new S2C10708
            {
                OnlineAwardTime = OnlineAwardLeft(a),
                OnlineAwardId = a.OnlineAwardIndex < list.Count ? list[a.OnlineAwardIndex].Id : list.Count + 1,
                OnlineAwardCfg = list,
            });
        }

        /// <summary>Result 0 taken, 1 none left, 2 not due yet.</summary>
        private void OnOnlineReward(Session s, C2S10709 m)
        {
            Account a = s.Account;
            if (a == null) return;
            List<OnlineAwardCfg> list = World.Config.OnlineAwards;
            int left = OnlineAwardLeft(a);
            int result = left < 0 ? 1 : left > 0 ? 2 : 0;
            if (result == 0)
            {
                a.Gold += list[a.OnlineAwardIndex].AwardCount;
                a.OnlineAwardIndex++;
                a.OnlineAwardAt = 0;
                left = OnlineAwardLeft(a);
            }
            s.Send(new S2C10709 { Result = result, UserGold = a.Gold, OnlineAwardTime = left });
        }

        // ---------------------------------------------------------------- landing activity

        private void OnActivity(Session s, C2S10700 m)
        {
            Account a = s.Account;
            if (a == null) return;
            s.Send(new S2C10700
            {
                AwardList = new List<int> { a.SignedDays, a.LoginDays },
                MonthCardDay = 0,
                MonthCardGold = 0,
                LoginAwardCfg = World.Config.LoginAwards,
            });
        }

        private void OnSignIn(Session s, C2S10706 m)
        {
            Account a = s.Account;
            if (a == null) return;
            if (a.SignedDays >= a.LoginDays)
            {
                Server.Log(s + " sign-in reward already taken (" + a.SignedDays + " of " + a.LoginDays + " days)");
                return;
            }
            a.Gold += World.Config.LoginAwards.Where(c => c.DayCount > a.SignedDays && c.DayCount <= a.LoginDays).Sum(c => c.AwardCount);
            a.SignedDays = a.LoginDays;
            s.Send(new S2C10706 { UserGold = a.Gold });
        }

        private void OnGifts(Session s, C2S10703 m)
        {
            Account a = s.Account;
            if (a == null) return;
            s.Send(new S2C10703 { GiftList = World.Config.GiftGold.Keys.Where(id => !a.GiftsTaken.Contains(id)).ToList() });
        }

        private void OnGift(Session s, C2S10705 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int gold;
            if (!World.Config.GiftGold.TryGetValue(m.Id, out gold) || a.GiftsTaken.Contains(m.Id))
            {
                Server.Log(s + " gift " + m.Id + " not claimable");
                return;
            }
            a.GiftsTaken.Add(m.Id);
            a.Gold += gold;
            List<ItemInfo> items = new List<ItemInfo>();
            int item;
            if (World.Config.GiftItem.TryGetValue(m.Id, out item))
            {
                int count;
                a.Items.TryGetValue(item, out count);
                a.Items[item] = count + 1;
                items.Add(new ItemInfo { Id = item, Count = 1 });
            }
            s.Send(new S2C10705 { UserGold = a.Gold, UserGem = a.Gem, UserRank = a.Rank, Items = items });
        }

        // ---------------------------------------------------------------- rank lists

        /// <summary>Every player on the lists (this server's accounts and the others), best first by gold or by rank points.</summary>
        private List<RankPlayer> RankList(bool byGold)
        {
            IEnumerable<RankPlayer> all = World.Accounts.Values.Select(a => new RankPlayer
            {
                Uin = a.Uin, Name = a.Name, Face = a.Face, Gold = a.Gold, Rank = a.Rank, RankPoint = a.RankPoint, Vip = a.Vip,
            }).Concat(World.Config.RankPlayers);
            return (byGold ? all.OrderByDescending(p => p.Gold) : all.OrderByDescending(p => p.RankPoint)).ThenBy(p => p.Uin).ToList();
        }

        private static GoldRankData GoldRow(RankPlayer p)
        {
            return new GoldRankData { Uin = p.Uin, Name = p.Name, FaceId = (short)p.Face, UserGold = p.Gold, Rank = (short)p.Rank, Vip = (short)p.Vip };
        }

        private static UserRankPointData PointRow(RankPlayer p)
        {
            return new UserRankPointData { Uin = p.Uin, Name = p.Name, FaceId = p.Face, RankPoint = p.RankPoint, Rank = (short)p.Rank, Vip = (short)p.Vip };
        }

        private static int RankAwardLeft(Account a, int type)
        {
            return Math.Max(0, a.RankAwardAt[type] - Server.Now());
        }

        private void OnGoldRank(Session s, C2S10800 m)
        {
            Account a = s.Account;
            if (a == null) return;
            List<RankPlayer> list = RankList(true);
            s.Send(new S2C10800
            {
                LastRank = a.LastGoldRank,
                MySort = list.FindIndex(p => p.Uin == a.Uin) + 1,
                AwardTime = RankAwardLeft(a, 0),
                UserList = list.Take(10).Select(GoldRow).ToList(),
                RankAwardCfg = World.Config.GoldRankAwards,
            });
        }

        private void OnPointRank(Session s, C2S10801 m)
        {
            Account a = s.Account;
            if (a == null) return;
            List<RankPlayer> list = RankList(false);
            s.Send(new S2C10801
            {
                LastRank = a.LastPointRank,
                MySort = list.FindIndex(p => p.Uin == a.Uin) + 1,
                UserRankPoint = a.RankPoint,
                AwardTime = RankAwardLeft(a, 1),
                UserList = list.Take(10).Select(PointRow).ToList(),
                RankAwardCfg = World.Config.PointRankAwards,
            });
        }

        /// <summary>A page of the gold list from place BeginRank (1 is the first).</summary>
        private void OnGoldRankPage(Session s, C2S10805 m)
        {
            if (s.Account == null) return;
            List<GoldRankData> rows = RankList(true).Skip(Math.Max(0, m.BeginRank - 1)).Take(m.Count).Select(GoldRow).ToList();
            s.Send(new S2C10805 { BeginRank = m.BeginRank, Count = rows.Count, RankInfo = rows });
        }

        private void OnPointRankPage(Session s, C2S10806 m)
        {
            if (s.Account == null) return;
            List<UserRankPointData> rows = RankList(false).Skip(Math.Max(0, m.BeginRank - 1)).Take(m.Count).Select(PointRow).ToList();
            s.Send(new S2C10806 { BeginRank = m.BeginRank, Count = rows.Count, RankInfo = rows });
        }

        /// <summary>Yesterday's place pays once a day: gold (award type 1) or medals (3).</summary>
        private void OnLadderAward(Session s, C2S10804 m)
        {
            Account a = s.Account;
            if (a == null || m.Type < 0 || m.Type > 1) return;
            int last = m.Type == 0 ? a.LastGoldRank : a.LastPointRank;
            RankAwardCfg cfg = (m.Type == 0 ? World.Config.GoldRankAwards : World.Config.PointRankAwards)
                .FirstOrDefault(c => last >= c.MinRank && last <= c.MaxRank);
            if (cfg == null || RankAwardLeft(a, m.Type) > 0)
            {
                Server.Log(s + " ladder reward " + m.Type + " not claimable (place " + last + ")");
                return;
            }
            int value;
            if (cfg.AwardType == 1)
            {
                a.Gold += cfg.AwardCount;
                value = a.Gold;
            }
            else
            {
                a.Gem += cfg.AwardCount;
                value = a.Gem;
            }
            int now = Server.Now();
            a.RankAwardAt[m.Type] = now - now % 86400 + 86400;
            s.Send(new S2C10804 { SortType = m.Type, AwardType = cfg.AwardType, AwardTime = RankAwardLeft(a, m.Type), Value = value });
        }
    }
}
