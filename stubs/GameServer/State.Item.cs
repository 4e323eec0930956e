// Stand-in for the game server: the state of items, trades, gifts and warheads: mail, backpack, giving and warheads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Protocol.Common;

namespace GameServer
{
    public sealed partial class Account
    {
        public string Signature = string.Empty;
        public List<ItemGiveInfo> GiveRecords = new List<ItemGiveInfo>();       // newest first
        public List<ItemReceiveInfo> ReceiveRecords = new List<ItemReceiveInfo>(); // newest first

        public int Count(int itemId)
        {
            int n;
            return Items.TryGetValue(itemId, out n) ? n : 0;
        }

        /// <summary>The money of a CoinType (0 gold, 1 gem, 2 diamond).</summary>
        public int Money(int coinType)
        {
            return coinType == 1 ? Gem : coinType == 2 ? Diamond : Gold;
        }

        public void AddMoney(int coinType, int value)
        {
            if (coinType == 1) Gem += value;
            else if (coinType == 2) Diamond += value;
            else Gold += value;
        }
    }

    /// <summary>An item's trade terms, as the server sells and buys it back.</summary>
    public sealed class ItemPrice
    {
        public int Id;
        public string Name;
        public int BuyCost;
        public int BuyCostType;  // CoinType: 0 gold, 1 gem, 2 diamond
        public int SellCost;
        public int SellCostType;
    }

    public sealed partial class Config
    {
        public const int WarheadId = 1003;
        public int TradeRate = 10;    // the tax of a gift in percent of its value, paid in gold by the giver
        public int GiveVipLevel;      // the VIP level needed to give items
        public List<ItemPrice> ItemPrices = LoadItemPrices();

        public ItemPrice Price(int itemId)
        {
            return ItemPrices.FirstOrDefault(p => p.Id == itemId);
        }

        /// <summary>The items of the client's item table (Resources/Data/data_item.json) with their prices.</summary>
        private static List<ItemPrice> LoadItemPrices()
        {
            List<ItemPrice> prices = new List<ItemPrice>();
            foreach (JsonElement row in ClientTables.Rows("data_item"))
            {
                prices.Add(new ItemPrice
                {
                    Id = ClientTables.Int(row, "id"),
                    Name = row.GetProperty("name").GetString(),
                    BuyCost = ClientTables.Int(row, "price"),
                    BuyCostType = ClientTables.Int(row, "CoinType"),
                    SellCost = ClientTables.Int(row, "SellCoin"),
                    SellCostType = ClientTables.Int(row, "SellCoinType"),
                });
            }
            return prices;
        }
    }

    public sealed partial class World
    {
        private uint mNextTradeId = 1;

        public uint NextTradeId()
        {
            return mNextTradeId++;
        }

        /// <summary>The players holding warheads, most first (ties by uin).</summary>
        public List<Account> WarheadRanks()
        {
            return Accounts.Values.Where(a => a.Count(Config.WarheadId) > 0)
                .OrderByDescending(a => a.Count(Config.WarheadId)).ThenBy(a => a.Uin).ToList();
        }
    }
}
