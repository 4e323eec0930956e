// Stand-in for the game server: the battle task's state — the task a room runs (from data_task) and its kills.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class Config
    {
        public int TaskId;            // > 0: a room that a player enters runs this battle task (data_task id)
        public int TaskDone;          // kills of the task's first target already made when it starts
    }

    /// <summary>The task a room runs: its kills per target and per player.</summary>
    public sealed class BattleTask
    {
        public int Id;
        public DateTime End;
        public readonly int[] Kills = new int[3];
        public readonly Dictionary<int, int> PlayerKills = new Dictionary<int, int>();
    }

    public sealed partial class World
    {
        public readonly Dictionary<int, BattleTask> Tasks = new Dictionary<int, BattleTask>();   // by zone
    }
}
