// Stand-in for the game server: the battle's state — the rooms (zones) with their seats and monsters, and the battle
// tables it reads from the client's config (monsters, heroes, bullets, way points, tasks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public sealed partial class Account
    {
        public int ZoneId;            // the room the last C2S10112 entered (0: the lobby)
        public int DjsBullets;        // the grand prix's bullets left (0: must sign up again)
        public int DjsScore;          // this round's grand prix score
        public int DjsDayScore;       // today's best
    }

    public sealed partial class Config
    {
        public int BattleMonsters = 3;    // monsters the server keeps alive in a room
        public float MonsterSpeed;        // > 0: every summoned monster moves at this speed (tests use a slow one)
        public int DjsBullets = 1000;     // the bullets of one grand prix sign-up
        public int DjsCost = 5;           // diamonds for a sign-up after the day's free one
    }

    /// <summary>A monster alive in a room.</summary>
    public sealed class BattleMonster
    {
        public int InsId;
        public int Id;
        public int Path;
        public int Hp;
        public int HpMax;
        public DateTime Born;
        public double Life;           // seconds its path takes
    }

    /// <summary>A room of one zone: the players at their seats (1 to 4) and the monsters.</summary>
    public sealed class BattleRoom
    {
        public readonly int ZoneId;
        public readonly Session[] Seats = new Session[5];
        public readonly List<BattleMonster> Monsters = new List<BattleMonster>();
        public int NextInsId = 1;
        public int NextSummon;

        public BattleRoom(int zoneId)
        {
            ZoneId = zoneId;
        }

        public IEnumerable<Session> Players
        {
            get { return Seats.Where(p => p != null); }
        }

        public int SeatOf(Session s)
        {
            return Array.IndexOf(Seats, s);
        }
    }

    /// <summary>The battle rows of the client's tables (Resources/Data) that the server needs to answer.</summary>
    public static class BattleTables
    {
        public static readonly Dictionary<int, JsonElement> Monsters = Load("data_monster");
        public static readonly Dictionary<int, JsonElement> Heroes = Load("data_hero");
        public static readonly Dictionary<int, JsonElement> Skills = Load("data_skill");
        public static readonly Dictionary<int, JsonElement> WayPoints = Load("data_waypoint");
        public static readonly Dictionary<int, JsonElement> Tasks = Load("data_task");

        /// <summary>The first bullet's cost and power of a hero (type * 100 + level).</summary>
        public static JsonElement BulletOf(int heroId)
        {
            JsonElement hero, skill;
            if (Heroes.TryGetValue(heroId, out hero) && Skills.TryGetValue(ClientTables.Int(hero, "skill1"), out skill)) return skill;
            return default(JsonElement);
        }

        /// <summary>How long a monster takes along its path (seconds).</summary>
        public static double PathTime(int path, float speed)
        {
            JsonElement row;
            if (!WayPoints.TryGetValue(path, out row) || speed <= 0) return 30;
            List<float[]> pos = row.GetProperty("pos").EnumerateArray()
                .Select(p => new[] { p.GetProperty("x").GetSingle(), p.GetProperty("z").GetSingle() }).ToList();
            double length = 0;
            for (int i = 1; i < pos.Count; i++)
            {
                length += Math.Sqrt(Math.Pow(pos[i][0] - pos[i - 1][0], 2) + Math.Pow(pos[i][1] - pos[i - 1][1], 2));
            }
            return length / speed;
        }

        public static int LastWayPoint(int path)
        {
            JsonElement row;
            return WayPoints.TryGetValue(path, out row) ? row.GetProperty("pos").GetArrayLength() - 1 : 0;
        }

        internal static Dictionary<int, JsonElement> Load(string table)
        {
            Dictionary<int, JsonElement> rows = new Dictionary<int, JsonElement>();
            foreach (JsonElement row in ClientTables.Rows(table))
            {
                int id = ClientTables.Int(row, "id");
                if (id != 0) rows[id] = row;
            }
            return rows;
        }
    }

    public sealed partial class World
    {
        public readonly Dictionary<int, BattleRoom> Rooms = new Dictionary<int, BattleRoom>();

        public BattleRoom Room(int zoneId)
        {
            BattleRoom room;
            if (!Rooms.TryGetValue(zoneId, out room))
            {
                room = new BattleRoom(zoneId);
                Rooms[zoneId] = room;
            }
            return room;
        }
    }
}
