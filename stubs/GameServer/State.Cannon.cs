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
        public static readonly Dictionary<int, JsonElement> Types = Load("data_hero2");

        private static Dictionary<int, JsonElement> Load(string table)
        {
            Dictionary<int, JsonElement> rows = new Dictionary<int, JsonElement>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", table + ".json");
            if (!File.Exists(path)) return rows;
            JsonElement root = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("data", out JsonElement data)) root = data;
            if (root.ValueKind != JsonValueKind.Array) return rows;
            foreach (JsonElement row in root.EnumerateArray())
            {
                int id = BattleTables.Int(row, "id");
                if (id != 0) rows[id] = row.Clone();
            }
            return rows;
        }
    }
}
