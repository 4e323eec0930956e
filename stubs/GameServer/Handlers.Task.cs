// Stand-in for the game server: the battle task — a room runs the configured data_task (type 1: kill N of monster X
// within its time); the players' kills count; done → S2C10225 with each player's award, time out → an empty S2C10225.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Protocol.Battle;
using Protocol.Common;
using Protocol.Room;

namespace GameServer
{
    public sealed partial class Handlers
    {
        private Timer mTaskTimer;

        /// <summary>The room's running task (started on entry when Config.TaskId is set), or null.</summary>
        private BattleTask RoomTask(BattleRoom room)
        {
            BattleTask task;
            if (!World.Tasks.TryGetValue(room.ZoneId, out task) && World.Config.TaskId > 0 && BattleTables.Tasks.ContainsKey(World.Config.TaskId))
            {
                JsonElement cfg = BattleTables.Tasks[World.Config.TaskId];
                task = new BattleTask { Id = World.Config.TaskId, End = DateTime.UtcNow.AddSeconds(ClientTables.Int(cfg, "time") / 30.0) };
                task.Kills[0] = World.Config.TaskDone;
                World.Tasks[room.ZoneId] = task;
                if (mTaskTimer == null) mTaskTimer = new Timer(_ => TaskTimeOut(), null, 500, 500);
            }
            return task;
        }

        /// <summary>S2C10102/S2C10203's task fields: the event id, its kills (target i in the i-th pair of digits), the seconds left.</summary>
        private void TaskFields(BattleRoom room, out int id, out int finish, out float time)
        {
            BattleTask task = RoomTask(room);
            id = task != null ? task.Id : 0;
            finish = task != null ? task.Kills[0] + task.Kills[1] * 100 + task.Kills[2] * 10000 : 0;
            time = task != null ? (float)Math.Max(0, (task.End - DateTime.UtcNow).TotalSeconds) : 0;
        }

        /// <summary>The newcomer hears of the running task (S2C10224, the warning with its name).</summary>
        private void TaskAnnounce(BattleRoom room, Session s)
        {
            BattleTask task = RoomTask(room);
            if (task != null) s.Send(new S2C10224 { EventId = task.Id });
        }

        /// <summary>A monster killed by the player counts for the task's targets ("id * 100 + count"); all done → the awards.</summary>
        private void TaskKill(BattleRoom room, Session s, int monsterId)
        {
            BattleTask task;
            if (!World.Tasks.TryGetValue(room.ZoneId, out task)) return;
            JsonElement target = BattleTables.Tasks[task.Id].GetProperty("target");
            bool done = true;
            for (int i = 0; i < target.GetArrayLength() && i < task.Kills.Length; i++)
            {
                int t = target[i].GetInt32();
                if (t / 100 == monsterId && task.Kills[i] < t % 100)
                {
                    task.Kills[i]++;
                    task.PlayerKills[s.Account.Uin] = task.PlayerKills.GetValueOrDefault(s.Account.Uin) + 1;
                }
                if (task.Kills[i] < t % 100) done = false;
            }
            if (!done) return;
            World.Tasks.Remove(room.ZoneId);
            // the task's first award ("type,count;...") to each player, with rank points by their kills
            int gold = 0;
            foreach (string part in BattleTables.Tasks[task.Id].GetProperty("award")[0].GetString().Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] tc = part.Split(',');
                if (tc[0] == "1") gold += int.Parse(tc[1]);
            }
            List<UserEventRankData> ranks = new List<UserEventRankData>();
            foreach (Session p in room.Players)
            {
                p.Account.Gold += gold;
                ranks.Add(new UserEventRankData { Uin = p.Account.Uin, UserGold = gold, RankPoint = task.PlayerKills.GetValueOrDefault(p.Account.Uin), Medal = 0 });
            }
            All(room, new S2C10225 { UserList = ranks });
            foreach (Session p in room.Players) All(room, new S2C10104 { Uin = p.Account.Uin, UserGold = p.Account.Gold });
        }

        /// <summary>A task whose time ran out ends with no awards (an empty S2C10225).</summary>
        private void TaskTimeOut()
        {
            lock (mServer.Lock)
            {
                foreach (KeyValuePair<int, BattleTask> t in World.Tasks.Where(t => t.Value.End <= DateTime.UtcNow).ToList())
                {
                    World.Tasks.Remove(t.Key);
                    BattleRoom room = World.Room(t.Key);
                    Prune(room);
                    All(room, new S2C10225 { UserList = new List<UserEventRankData>() });
                }
            }
        }
    }
}
