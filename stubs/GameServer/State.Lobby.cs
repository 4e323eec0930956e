// Stand-in for the game server: the lobby's state — players in the rooms, the horn, and the grand prix (DJS) days,
// scores, ranks, rewards and week champions.
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol.Common;

namespace GameServer
{
    public sealed partial class Account
    {
        public bool HornMuted;        // S2C11510 result 1
        public DateTime HornLast;     // the last horn sent (result 2 within Config.HornInterval)
        public int DjsFreeUsed;       // 1 once today's free sign-up is used (S2C11609.FreeBuyBullet)
        public int DjsWeekScore;
    }

    public sealed partial class Config
    {
        public Dictionary<int, int> RoomPlayers = new Dictionary<int, int>(); // players in each room besides the logged-in ones
        public int HornInterval;                                              // seconds between two horns of a player (result 2); 0: any
        public List<string> IllegalWords = new List<string> { "违禁" };       // S2C11510 result 4
        public List<string> SensitiveWords = new List<string> { "敏感" };     // S2C11510 result 5 unless BStillSend
        public bool HornBusy;                                                 // S2C11510 result 6
        public int DjsStart = 1;              // S2C11609.Start: the grand prix is open now
        public int DjsBeginDate = 20240101;   // yyyymmdd
        public int DjsEndDate = 20240107;
        public int DjsBeginTime = 1000;       // S2C11613: the hours of a day, hhmm
        public int DjsEndTime = 2200;
        public int DjsInterval = 3600;        // seconds until the grand prix closes
        public List<DJSDayRankInfo> DjsDayRanks = Players(25, 5000).Select(p => new DJSDayRankInfo { Uin = p.Uin, Name = p.Name, FaceId = p.FaceId, Score = p.Score, Rank = p.Rank, Vip = p.Vip }).ToList();
        public List<DJSWeekRankInfo> DjsWeekRanks = Players(25, 30000);
        public List<DJSWeekChampionInfo> DjsChampions = new List<DJSWeekChampionInfo>
        {
            new DJSWeekChampionInfo { Week = 1, BeginDate = 20231225, EndDate = 20231231, Score = 42000, Name = "冠军甲", FaceId = 2 },
            new DJSWeekChampionInfo { Week = 2, BeginDate = 20240101, EndDate = 20240107, Score = 38000, Name = "冠军乙", FaceId = 3 },
        };
        public List<DJSDayRewardInfo> DjsDayRewards = new List<DJSDayRewardInfo>
        {
            new DJSDayRewardInfo { Id = 101, Score = 5000, Name = "高手1", Rewards = new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 10 } } },
            new DJSDayRewardInfo { Id = 102, Score = 4900, Name = "高手2", Rewards = new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 5 } } },
            new DJSDayRewardInfo { Id = 103, Score = 4800, Name = "高手3", Rewards = new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 3 } } },
        };
        public List<DJSWeekRewardInfo> DjsWeekRewards = new List<DJSWeekRewardInfo>
        {
            new DJSWeekRewardInfo { Id = 201, Score = 30000, Name = "高手1", Rewards = new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 50 } } },
        };

        private static List<DJSWeekRankInfo> Players(int count, int topScore)
        {
            List<DJSWeekRankInfo> list = new List<DJSWeekRankInfo>();
            for (int i = 1; i <= count; i++)
            {
                list.Add(new DJSWeekRankInfo { Uin = 200000 + i, Name = "高手" + i, FaceId = (short)(i % 5 + 1), Score = topScore - (i - 1) * 100, Rank = (short)(i % 10 + 1), Vip = (short)(i % 4) });
            }
            return list;
        }
    }
}
