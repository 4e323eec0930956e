// Stand-in for the game server: the battle — entering a room, its state, shots and hits (hurt, then death with gold),
// the monsters it summons on their way points, skills, emotions, tasks, cannons, the grand prix's bullets, leaving.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Protocol.Battle;
using Protocol.Common;
using Protocol.DJS;
using Protocol.Gamrsvr;
using Protocol.Room;
using Protocol.Share;
using Protocol.Shop;
using Protocol.Task;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // ---------------------------------------------------------------- entering and leaving

        /// <summary>C2S10112: entry by the room's limits (rank or VIP); room 1 (grand prix) needs bullets, given free once a
        /// day and then for diamonds.</summary>
        private void OnEnterRoom(Session s, C2S10112 m)
        {
            Account a = s.Account;
            if (a == null || EnterOffline(s, a, m.ZoneId)) return;
            Config c = World.Config;
            RoomListCfg room = c.Rooms.FirstOrDefault(r => r.Id == m.ZoneId);
            Enums.EnterRoomResult result = Enums.EnterRoomResult.Success;
            if (room == null) result = Enums.EnterRoomResult.SysErr;
            else if (a.Rank < room.MinRank && a.Vip < room.MinVipLevel) result = Enums.EnterRoomResult.LevelErr;
            else if (m.ZoneId == 1 && a.DjsBullets <= 0)
            {
                if (a.DjsFreeUsed == 0)
                {
                    a.DjsFreeUsed = 1;
                    a.DjsBullets = c.DjsBullets;
                }
                else if (a.Diamond >= c.DjsCost)
                {
                    a.Diamond -= c.DjsCost;
                    a.DjsBullets = c.DjsBullets;
                    s.Send(new Protocol.Attr.S2C11209 { Diamond = a.Diamond });
                }
                else result = Enums.EnterRoomResult.NoBullet;
            }
            if (result == Enums.EnterRoomResult.Success) a.ZoneId = m.ZoneId;
            s.Send(new S2C10112 { Result = (int)result, ZoneId = m.ZoneId });
        }

        /// <summary>C2S10102 (the Battle scene is up): a seat, the room's players and monsters; the others see the newcomer.</summary>
        private void OnRoomData(Session s, C2S10102 m)
        {
            Account a = s.Account;
            if (a == null || a.ZoneId == 0) return;
            BattleRoom room = Leave(s);
            room = World.Room(a.ZoneId);
            int seat = Array.IndexOf(room.Seats, null, 1);
            if (seat < 0)
            {
                s.Send(new S2C11100 { Id = 2, Type = 1, Content = "房间已满" });
                return;
            }
            Prune(room);
            room.Seats[seat] = s;
            TaskFields(room, out int eventId, out int taskFinish, out float eventTime);
            s.Send(new S2C10102
            {
                PosId = seat, UserGold = a.Gold, UserGem = a.Gem, Rank = a.Rank, EventId = eventId, TaskFinish = taskFinish, EventTime = eventTime,
                OtherUser = room.Players.Where(p => p != s).Select(p => UserData(room, p)).ToList(),
                Monsters = room.Monsters.Select(x => new NormalMonsterData
                {
                    InsId = x.InsId, Id = x.Id, Path = x.Path, WpId = BattleTables.LastWayPoint(x.Path), Speed = World.Config.MonsterSpeed,
                }).ToList(),
            });
            Others(room, s, new S2C10108 { UserData = new List<GameUserData> { UserData(room, s) } });
            TaskAnnounce(room, s);
            if (a.ZoneId == 1)
            {
                s.Send(new S2C11605 { BulletCount = a.DjsBullets, DayRank = a.DjsDayScore > 0 ? 1 : 0, DayScore = a.DjsDayScore, CurScore = a.DjsScore, DayResetInterval = 24 * 3600 });
            }
            Summon(room);
        }

        /// <summary>C2S10203: the whole battle again (after the client cleared it).</summary>
        private void OnBattleData(Session s, C2S10203 m)
        {
            BattleRoom room = RoomOf(s);
            if (room == null) return;
            Prune(room);
            TaskFields(room, out int eventId, out int taskFinish, out float eventTime);
            s.Send(new S2C10203
            {
                UserGold = s.Account.Gold, Gem = s.Account.Gem, Rank = s.Account.Rank, EventId = eventId, TaskFinish = taskFinish, EventTime = eventTime,
                OtherUser = room.Players.Where(p => p != s).Select(p => UserData(room, p)).ToList(),
                Monsters = room.Monsters.Select(x => new NormalMonsterData { InsId = x.InsId, Id = x.Id, Path = x.Path, WpId = BattleTables.LastWayPoint(x.Path), Speed = World.Config.MonsterSpeed }).ToList(),
            });
        }

        /// <summary>C2S10110: leave the room; the gold goes back with S2C10110, the others see the seat empty.</summary>
        private void OnRoomOut(Session s, C2S10110 m)
        {
            if (s.Account == null) return;
            RoomOut(s);
            s.Send(new S2C10110 { UserGold = s.Account.Gold });
        }

        /// <summary>Out of the room and the lobby's count: C2S10110, or the connection closed.</summary>
        public void RoomOut(Session s)
        {
            if (s.Account == null) return;
            Leave(s);
            s.Account.ZoneId = 0;
        }

        // ---------------------------------------------------------------- shots and hits

        /// <summary>C2S10200: the shot costs the cannon's bullet; the others see it.</summary>
        private void OnShoot(Session s, C2S10200 m)
        {
            BattleRoom room = RoomOf(s);
            if (room == null) return;
            int cost = ClientTables.Int(BattleTables.BulletOf(s.Account.HeroId), "cost");
            s.Account.Gold = Math.Max(0, s.Account.Gold - cost);
            if (room.ZoneId == 1 && s.Account.DjsBullets > 0) s.Account.DjsBullets--;
            Others(room, s, new S2C10200 { Uin = s.Account.Uin, X = m.X, Z = m.Z });
            Summon(room);
        }

        /// <summary>C2S10204: each monster hit loses the bullet's power; alive → S2C10218 (its life left), dead → S2C10219 with
        /// the gold (its rate × the bullet's cost) and the new gold S2C10104, then a new monster comes in.</summary>
        private void OnHit(Session s, C2S10204 m)
        {
            BattleRoom room = RoomOf(s);
            if (room == null || m.InsId == null) return;
            JsonElement bullet;
            BattleTables.Skills.TryGetValue(m.Id, out bullet);
            int power = Math.Max(1, ClientTables.Int(bullet, "power"));
            int cost = ClientTables.Int(bullet, "cost");
            Account a = s.Account;
            foreach (int insId in m.InsId)
            {
                BattleMonster mon = room.Monsters.FirstOrDefault(x => x.InsId == insId);
                if (mon == null) continue;
                mon.Hp -= power;
                if (mon.Hp > 0)
                {
                    All(room, new S2C10218 { InsId = new List<int> { insId }, X = m.X, Y = m.Y, Z = m.Z, W = (float)mon.Hp / mon.HpMax });
                    continue;
                }
                room.Monsters.Remove(mon);
                JsonElement cfg;
                BattleTables.Monsters.TryGetValue(mon.Id, out cfg);
                int gold = ClientTables.Int(cfg, "gold") * cost;
                a.Gold += gold;
                if (room.ZoneId == 1) a.DjsScore += gold;
                All(room, new S2C10219 { Uin = a.Uin, InsId = insId, Type = 0, Value = gold, Diamond = 0 });
                All(room, new S2C10104 { Uin = a.Uin, UserGold = a.Gold });
                TaskKill(room, s, mon.Id);
                if (room.ZoneId == 1)
                {
                    a.DjsDayScore = Math.Max(a.DjsDayScore, a.DjsScore);
                    s.Send(new S2C11606 { CurScore = a.DjsScore, Score = a.DjsDayScore });
                }
            }
            Summon(room);
        }

        /// <summary>C2S10230/C2S10231: a buff ended / a lock-on target; nothing to answer.</summary>
        private void OnBuffEnd(Session s, C2S10230 m)
        {
        }

        private void OnLockTarget(Session s, C2S10231 m)
        {
        }

        // ---------------------------------------------------------------- skills, emotions, tasks, gold

        /// <summary>C2S10211: uses one of the skill item; everybody in the room sees it (S2C10211 with the count left).</summary>
        private void OnUseSkill(Session s, C2S10211 m)
        {
            if (s.Account == null) return;
            int count;
            s.Account.Items.TryGetValue(m.ItemId, out count);
            if (count > 0) s.Account.Items[m.ItemId] = --count;
            S2C10211 reply = new S2C10211 { Uin = s.Account.Uin, ItemId = m.ItemId, Count = count };
            BattleRoom room = RoomOf(s);
            if (room != null) All(room, reply);
            else s.Send(reply);
        }

        /// <summary>C2S10103: the emotion goes to everybody in the room.</summary>
        private void OnEmotion(Session s, C2S10103 m)
        {
            BattleRoom room = RoomOf(s);
            if (room == null) return;
            All(room, new S2C10103 { Uin = s.Account.Uin, Id = m.Id });
        }

        /// <summary>C2S10302: a battle task done → its awards from the task table ("type,count;..."), paid to the account.</summary>
        private void OnCompleteTask(Session s, C2S10302 m)
        {
            if (s.Account == null) return;
            List<AwardData> awards = new List<AwardData>();
            JsonElement task;
            if (BattleTables.Tasks.TryGetValue(m.TaskId, out task) && task.TryGetProperty("award", out JsonElement award) && award.GetArrayLength() > 0)
            {
                foreach (string part in award[0].GetString().Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] tc = part.Split(',');
                    AwardData d = new AwardData { Type = int.Parse(tc[0]), Count = int.Parse(tc[1]) };
                    if (d.Type == 1) s.Account.Gold += d.Count;
                    else if (d.Type == 2) s.Account.RankPoint += d.Count;
                    awards.Add(d);
                }
            }
            s.Send(new S2C10302 { Time = 0, AwardList = awards });
            s.Send(new S2C10104 { Uin = s.Account.Uin, UserGold = s.Account.Gold });
        }

        /// <summary>C2S10104: UserGold -1 asks for the server's gold; another value is the client's own count, which the server
        /// takes from a player without a seat (the story and the bomb mode keep the gold on the client) and else keeps its own.</summary>
        private void OnGoldUpdate(Session s, C2S10104 m)
        {
            if (s.Account == null) return;
            if (m.UserGold >= 0 && RoomOf(s) == null) s.Account.Gold = m.UserGold;
            s.Send(new S2C10104 { Uin = s.Account.Uin, UserGold = s.Account.Gold });
        }

        // ---------------------------------------------------------------- grand prix (room 1)

        private void OnDjsDayRank(Session s, C2S11603 m)
        {
            if (s.Account == null) return;
            List<DJSRankInfo> ranks = new List<DJSRankInfo>();
            if (s.Account.DjsDayScore > 0 && m.BeginRank <= 1) ranks.Add(new DJSRankInfo { Rank = 1, Score = (uint)s.Account.DjsDayScore });
            s.Send(new S2C11603 { RankTotalSize = (uint)ranks.Count, RankInfos = ranks });
        }

        /// <summary>C2S11614: the bullets are spent → the round's result (Finish 1: the grand prix has closed, no more rounds).</summary>
        private void OnDjsOver(Session s, C2S11614 m)
        {
            Account a = s.Account;
            if (a == null) return;
            s.Send(new S2C11602 { CurScore = a.DjsScore, VipAddtion = 0, DayMaxScore = a.DjsDayScore, WeekMaxScore = a.DjsDayScore, Finish = (byte)(World.Config.DjsStart == 1 ? 0 : 1) });
        }

        /// <summary>C2S11604: a new round of bullets for the diamonds (Result 1: too few diamonds).</summary>
        private void OnDjsBuyBullets(Session s, C2S11604 m)
        {
            Account a = s.Account;
            if (a == null) return;
            if (a.Diamond < World.Config.DjsCost)
            {
                s.Send(new S2C11604 { Result = 1, BulletCount = a.DjsBullets });
                return;
            }
            a.Diamond -= World.Config.DjsCost;
            a.DjsBullets = World.Config.DjsBullets;
            a.DjsScore = 0;
            s.Send(new S2C11604 { Result = 0, BulletCount = a.DjsBullets });
            s.Send(new Protocol.Attr.S2C11209 { Diamond = a.Diamond });
        }

        // ---------------------------------------------------------------- share

        /// <summary>C2S11000: the share reward (the share table's gold) and the account's totals.</summary>
        private void OnShare(Session s, C2S11000 m)
        {
            Account a = s.Account;
            if (a == null) return;
            a.Gold += 1000;
            s.Send(new S2C11000 { UserGold = a.Gold, UserGem = a.Gem, UserRank = a.Rank, Items = a.ItemList() });
        }

        // ---------------------------------------------------------------- room helpers

        private BattleRoom RoomOf(Session s)
        {
            if (s.Account == null) return null;
            return World.Rooms.Values.FirstOrDefault(r => r.SeatOf(s) > 0);
        }

        /// <summary>Takes the session out of its room (if any); the others get S2C10109.</summary>
        private BattleRoom Leave(Session s)
        {
            BattleRoom room = RoomOf(s);
            if (room == null) return null;
            room.Seats[room.SeatOf(s)] = null;
            Others(room, s, new S2C10109 { Uin = s.Account.Uin });
            return room;
        }

        private GameUserData UserData(BattleRoom room, Session p)
        {
            Account a = p.Account;
            return new GameUserData
            {
                Type = 0, Uin = a.Uin, Name = a.Name, PosId = room.SeatOf(p), FaceId = a.Face, UserGold = a.Gold, Rank = a.Rank,
                VipLev = a.Vip, HeroId = a.HeroId, Medal = 0, Buffs = new List<BuffInfo>(),
            };
        }

        /// <summary>Drops the seats of closed connections and the monsters past the end of their way.</summary>
        private void Prune(BattleRoom room)
        {
            for (int i = 1; i < room.Seats.Length; i++)
            {
                if (room.Seats[i] != null && !mServer.Sessions.Contains(room.Seats[i])) room.Seats[i] = null;
            }
            DateTime now = DateTime.UtcNow;
            room.Monsters.RemoveAll(x => (now - x.Born).TotalSeconds > x.Life);
        }

        /// <summary>Keeps Config.BattleMonsters monsters in the room: each new one enters at the start of its way (S2C10215).</summary>
        private void Summon(BattleRoom room)
        {
            Prune(room);
            List<int> ids = BattleTables.Monsters.Keys.OrderBy(k => k).Take(4).ToList();
            List<int> paths = BattleTables.WayPoints.Keys.OrderBy(k => k).ToList();
            if (ids.Count == 0 || paths.Count == 0) return;
            while (room.Monsters.Count < World.Config.BattleMonsters)
            {
                int n = room.NextSummon++;
                int id = ids[n % ids.Count];
                JsonElement cfg = BattleTables.Monsters[id];
                int hp = Math.Max(1, ClientTables.Int(cfg, "hpmin"));
                float speed = World.Config.MonsterSpeed > 0 ? World.Config.MonsterSpeed : ClientTables.Int(cfg, "velocity");
                BattleMonster mon = new BattleMonster
                {
                    InsId = room.NextInsId++, Id = id, Path = paths[n % paths.Count], Hp = hp, HpMax = hp, Born = DateTime.UtcNow,
                };
                mon.Life = BattleTables.PathTime(mon.Path, speed);
                room.Monsters.Add(mon);
                All(room, new S2C10215
                {
                    InsId = mon.InsId, Id = mon.Id, Path = mon.Path, WpId = BattleTables.LastWayPoint(mon.Path), FastTime = 0, ErrTime = 0,
                    Speed = World.Config.MonsterSpeed,
                });
            }
        }

        private static void All(BattleRoom room, Core.Net.MessageBase msg)
        {
            foreach (Session p in room.Players) p.Send(msg);
        }

        private static void Others(BattleRoom room, Session s, Core.Net.MessageBase msg)
        {
            foreach (Session p in room.Players.Where(p => p != s)) p.Send(msg);
        }
    }
}
