// Stand-in for the game server: the cannons' state — the gold the account has spent in battle, and the hero-type table
// (data_hero2: how each type unlocks) read from the client's config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public sealed partial class Account
    {
        public int AllCostGold;       // the gold spent in battle so far (S2C10601.Gold)
    }

    /// <summary>The rows of data_hero2 by hero type: condition (1 gold, 2 rank, 3 VIP) and its param.</summary>
    public static class CannonTables
    {
        public static readonly Dictionary<int, JsonElement> Types = BattleTables.Load("data_hero2");
    }
}
