// Stand-in for the game server: the lobby's answers — room online counts (entry is in Handlers.Battle.cs), the horn, the guide steps and the
// grand prix (DJS) info, rankings, rewards and week champions.
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol.Attr;
using Protocol.Common;
using Protocol.DJS;
using Protocol.Item;
using Protocol.Room;
using Protocol.Share;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // ---------------------------------------------------------------- rooms

        /// <summary>The players in each room: those logged in there plus Config.RoomPlayers.</summary>
        private void OnRoomCount(Session s, C2S10111 m)
        {
            Config c = World.Config;
            S2C10111 reply = new S2C10111 { PlayerCount = new List<RoomPlayerCount>() };
            foreach (RoomListCfg room in c.Rooms)
            {
                int extra;
                c.RoomPlayers.TryGetValue(room.Id, out extra);
                int count = mServer.SessionsOf(0).Count(o => o.Account.ZoneId == room.Id) + extra;
                reply.PlayerCount.Add(new RoomPlayerCount { RoomId = room.Id, PlayerCount = count });
            }
            s.Send(reply);
        }

        // ---------------------------------------------------------------- horn

        /// <summary>A horn message goes to every logged-in player (S2C11003) and uses one horn; results 1 to 6 from the state.</summary>
        private void OnHorn(Session s, C2S11510 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            string text = m.Content ?? string.Empty;
            int result = 0;
            if (a.HornMuted) result = 1;
            else if (c.HornInterval > 0 && DateTime.UtcNow < a.HornLast.AddSeconds(c.HornInterval)) result = 2;
            else if (a.Horn <= 0) result = 3;
            else if (c.IllegalWords.Any(w => text.Contains(w))) result = 4;
            else if (m.BStillSend == 0 && c.SensitiveWords.Any(w => text.Contains(w))) result = 5;
            else if (c.HornBusy) result = 6;
            s.Send(new S2C11510 { Result = result });
            if (result != 0) return;
            a.Horn--;
            a.HornLast = DateTime.UtcNow;
            S2C11003 horn = new S2C11003 { Uin = (uint)a.Uin, Nick = a.Name, Permission = 0, Content = m.Content };
            foreach (Session o in mServer.SessionsOf(0))
            {
                o.Send(horn);
            }
        }

        // ---------------------------------------------------------------- guide

        /// <summary>Keeps each guide step the client finishes (S2C11210 has no handler in the client).</summary>
        private void OnGuide(Session s, C2S11210 m)
        {
            Account a = s.Account;
            if (a == null || m.UserGuide == null) return;
            foreach (UserGuideInfo g in m.UserGuide)
            {
                a.Guides.RemoveAll(o => o.Type == g.Type);
                a.Guides.Add(new UserGuideInfo { Type = g.Type, Step = g.Step });
            }
        }

        // ---------------------------------------------------------------- grand prix

        private static int RankOf(int score, IEnumerable<int> scores)
        {
            return score > 0 ? scores.Count(o => o > score) + 1 : 0;
        }

        private int DayRank(Account a)
        {
            return RankOf(a.DjsDayScore, World.Config.DjsDayRanks.Select(r => r.Score));
        }

        private int WeekRank(Account a)
        {
            return RankOf(a.DjsWeekScore, World.Config.DjsWeekRanks.Select(r => r.Score));
        }

        private void OnDjsBaseInfo(Session s, C2S11609 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            s.Send(new S2C11609
            {
                DayScore = a.DjsDayScore, DayRank = DayRank(a), WeekRank = WeekRank(a),
                BeginDate = c.DjsBeginDate, EndDate = c.DjsEndDate, BulletCount = a.DjsBullets,
                FreeBuyBullet = (byte)a.DjsFreeUsed, Start = (byte)c.DjsStart, Interval = c.DjsInterval,
            });
        }

        private void OnDjsDayRewards(Session s, C2S11610 m)
        {
            s.Send(new S2C11610 { DayRewards = World.Config.DjsDayRewards });
        }

        private void OnDjsWeekRewards(Session s, C2S11611 m)
        {
            s.Send(new S2C11611 { WeekRewards = World.Config.DjsWeekRewards });
        }

        private void OnDjsChampions(Session s, C2S11612 m)
        {
            s.Send(new S2C11612 { Champions = World.Config.DjsChampions });
        }

        /// <summary>A page of the day ranking; BeginRank is the index of the first row (0 for the top).</summary>
        private void OnDjsDayRanks(Session s, C2S11600 m)
        {
            List<DJSDayRankInfo> page = World.Config.DjsDayRanks.Skip(m.BeginRank).Take(m.Count).ToList();
            s.Send(new S2C11600 { BeginRank = m.BeginRank, Count = page.Count, RankInfos = page });
        }

        private void OnDjsWeekRanks(Session s, C2S11601 m)
        {
            List<DJSWeekRankInfo> page = World.Config.DjsWeekRanks.Skip(m.BeginRank).Take(m.Count).ToList();
            s.Send(new S2C11601 { BeginRank = m.BeginRank, Count = page.Count, RankInfos = page });
        }

        private void OnDjsSelfDay(Session s, C2S11607 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C11607 { DayScore = s.Account.DjsDayScore, DayRank = DayRank(s.Account) });
        }

        private void OnDjsSelfWeek(Session s, C2S11608 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C11608 { WeekScore = s.Account.DjsWeekScore, WeekRank = WeekRank(s.Account) });
        }
    }
}
