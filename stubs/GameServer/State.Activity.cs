// Stand-in for the game server: the activities' state — daily tasks and their progress, the online-reward timer,
// the sign-in days, the gifts claimed, and the gold and military-rank lists with their ladder rewards.
using System.Collections.Generic;
using System.Linq;
using Protocol.Common;

namespace GameServer
{
    public sealed partial class Account
    {
        public List<DailyInfo> DailyTasks;            // State 0 open, 1 finished, 2 claimed; null until first asked
        public int OnlineAwardAt;                     // unix time the current online reward is due; 0 = the timer hasn't started
        public int LoginDays = 1;                     // sign-in days reached (S2C10700.AwardList[1])
        public int SignedDays;                        // sign-in days claimed (S2C10700.AwardList[0])
        public List<int> GiftsTaken = new List<int>();
        public int LastGoldRank;                      // yesterday's place on the gold list, 0 = not placed
        public int LastPointRank;                     // the same on the military-rank list
        public List<int> RankAwardAt = new List<int> { 0, 0 }; // unix time the next ladder reward of list 0/1 may be claimed
    }

    /// <summary>A player on the rank lists who is not an account of this server.</summary>
    public sealed class RankPlayer
    {
        public int Uin;
        public string Name;
        public int Face;
        public int Gold;
        public int Rank;
        public int RankPoint;
        public int Vip;
    }

    /// <summary>A daily task: its targets (target id, count) and its reward.</summary>
    public sealed class DailyTaskCfg
    {
        public int Id;
        public List<int> Targets;
        public int Gold;
        public int Gem;
    }

    public sealed partial class Config
    {
        // the rows of the client's data_daily.json (target ids of targettype 1/2; -1 for a plain count)
        public List<DailyTaskCfg> DailyTasks = new List<DailyTaskCfg>
        {
            new DailyTaskCfg { Id = 1, Targets = new List<int> { 1 }, Gold = 2000 },
            new DailyTaskCfg { Id = 2, Targets = new List<int> { 2, 3 }, Gold = 5000 },
            new DailyTaskCfg { Id = 3, Targets = new List<int> { -1 }, Gold = 3000, Gem = 5 },
        };
        public int DailyTaskSeconds = 12 * 3600;      // until the tasks refresh (S2C10300.Time)
        public List<LoginAwardCfg> LoginAwards = new List<int> { 1000, 2000, 3000, 4000, 5000, 6000, 8000, 10000 }
            .Select((gold, i) => new LoginAwardCfg { DayCount = i + 1, AwardCount = gold }).ToList();
        // gift id -> gold of it (data_gift.json awardcoin); the items of awarditem
        public Dictionary<int, int> GiftGold = new Dictionary<int, int> { { 1, 5000 }, { 2, 10000 }, { 3, 50000 } };
        public Dictionary<int, int> GiftItem = new Dictionary<int, int> { { 1, 1001 }, { 2, 1002 }, { 3, 1003 } };
        public List<RankAwardCfg> GoldRankAwards = new List<RankAwardCfg>
        {
            new RankAwardCfg { RankId = 101, MinRank = 1, MaxRank = 1, AwardType = 1, AwardCount = 100000 },
            new RankAwardCfg { RankId = 102, MinRank = 2, MaxRank = 3, AwardType = 1, AwardCount = 50000 },
            new RankAwardCfg { RankId = 103, MinRank = 4, MaxRank = 10, AwardType = 1, AwardCount = 20000 },
        };
        public List<RankAwardCfg> PointRankAwards = new List<RankAwardCfg>
        {
            new RankAwardCfg { RankId = 201, MinRank = 1, MaxRank = 1, AwardType = 3, AwardCount = 100 },
            new RankAwardCfg { RankId = 202, MinRank = 2, MaxRank = 3, AwardType = 3, AwardCount = 50 },
            new RankAwardCfg { RankId = 203, MinRank = 4, MaxRank = 10, AwardType = 3, AwardCount = 20 },
        };
        public List<RankPlayer> RankPlayers = Enumerable.Range(1, 25).Select(i => new RankPlayer
        {
            Uin = 300000 + i, Name = "富豪" + i, Face = i % 5 + 1, Gold = 1000000 - i * 30000, Rank = 8 - i % 8,
            RankPoint = 30000 - i * 1000, Vip = i % 4,
        }).ToList();
    }
}
