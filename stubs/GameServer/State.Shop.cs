// Stand-in for the game server: the state of the shop (goods, purchases, VIP, month card, new-pay awards) and of the gem
// mall (goods and stock, orders, addresses, exchange records).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Protocol.Common;

namespace GameServer
{
    public sealed partial class Account
    {
        public int PaidPurchases;      // purchases a test has declared paid (each paid C2S10604 uses one); 0: billing answers unpaid
        public int PayCount;           // money paid so far (yuan): the VIP level follows it
        public int BlackGold;          // 1: a black-gold player, who sees the black-gold goods
        public int MonthCardDay;       // days left on the month card
        public int MonthCardGold;      // 1: today's month-card gold is taken
        public List<int> NewPayAwards = new List<int>(); // per day since the first payment: 0 claimable, 1 claimed
        public int NewPayAwardEnd;     // unix time the new-pay awards end
        public List<PendingOrderInfo> PendingOrders = new List<PendingOrderInfo>();
        public List<OrderInfo> Orders = new List<OrderInfo>();
        public List<AddressInfo> Addresses = new List<AddressInfo>();
    }

    public sealed partial class Config
    {
        /// <summary>The gem mall's goods: Type 1 gold (Units), 2 phone top-up, 3 real goods, 4 warheads (Units of item 1003).</summary>
        public List<GoodsInfo> MallGoods = new List<GoodsInfo>
        {
            new GoodsInfo { GoodsId = 1, Price = 10, Stock = 100, Icon = 1, Name = "10万金币", Type = 1, Units = 100000 },
            new GoodsInfo { GoodsId = 2, Price = 50, Stock = 20, Icon = 2, Name = "50元话费", Type = 2, Units = 50 },
            new GoodsInfo { GoodsId = 3, Price = 200, Stock = 5, Icon = 3, Name = "充电宝", Type = 3, Units = 1 },
            new GoodsInfo { GoodsId = 4, Price = 20, Stock = 50, Icon = 4, Name = "弹头x10", Type = 4, Units = 10 },
        };
        public Dictionary<int, string> MallDescribes = new Dictionary<int, string>
        {
            { 1, "兑换后立即到账10万金币" }, { 2, "兑换后在待处理订单中填写手机号" }, { 3, "兑换后在待处理订单中选择收货地址" }, { 4, "兑换后立即到账10个弹头" },
        };
        public int GemGoldRate = 100;  // gold for one gem (C2S11314)
        public int MaxAddresses = 5;

        /// <summary>The shop; the kind is Sort / 100: 0 gold, 1 month card and VIP gifts, 3 newbie gifts, 4 horns, 5 diamonds.</summary>
        public List<ShopDataSet> ShopGoods = new List<ShopDataSet>
        {
            Good(1, 6, 60000, 1, "6万金币"), Good(2, 30, 330000, 2, "33万金币"), Good(3, 98, 1200000, 3, "120万金币"),
            Good(4, 648, 9000000, 4, "900万金币", 1),
            Good(101, 30, 300000, 101, "月卡"),
            Good(201, 10, 50000, 102, "会员1礼包"), Good(202, 30, 100000, 103, "会员2礼包"), Good(203, 50, 200000, 104, "会员3礼包"),
            Good(204, 100, 500000, 105, "会员4礼包"), Good(205, 200, 1000000, 106, "会员5礼包"),
            Good(901, 1, 50000, 301, "新手礼包"), Good(902, 6, 150000, 302, "新手礼包"), Good(903, 30, 500000, 303, "新手礼包"),
            Good(401, 2, 5, 401, "喇叭x5"),
            Good(501, 6, 60, 501, "60钻石"), Good(502, 30, 330, 502, "330钻石"),
        };
        public int ShopVersion = 1;
        public int BillingDelayMs;     // > 0: the answer to a purchase comes this much later (billing at work)
        public int MonthCardId = 101;
        public int MonthCardDays = 30;
        public int MonthCardDailyGold = 15000;
        public int NewPayAwardSeconds = 7 * 24 * 3600;
        /// <summary>From the client's VIP table: the money paid that each level needs, and each level's gift (shop id).</summary>
        public List<int> VipNeedPay = ShopTables.Column("data_vip", "needpay");
        public List<int> VipGiftIds = ShopTables.Column("data_vip", "gift");
        /// <summary>From the client's new-pay table: each day's gold (awardcoin "1,N").</summary>
        public List<string> NewPayAwardCoins = ShopTables.Strings("data_newpayaward", "awardcoin");

        private static ShopDataSet Good(int id, int price, int units, int sort, string remark, int blackGold = 0)
        {
            return new ShopDataSet
            {
                Id = id, Icon = "shop" + id, Price = price, Units = units, PromotionText = string.Empty, GoodsIndex = id.ToString(),
                Remark = remark, Describe = remark, Sort = sort, IsBlackGold = blackGold,
            };
        }
    }

    public sealed partial class World
    {
        public int NextOrderId = 1;
        public int NextAddressId = 1;
        /// <summary>Every exchange in the gem mall (the history tab shows today's or all).</summary>
        public readonly List<ExchangeInfo> Exchanges = new List<ExchangeInfo>();
    }

    /// <summary>Columns read from the client's config tables (Resources/Data/&lt;name&gt;.json, {"data":[rows]}).</summary>
    public static class ShopTables
    {
        public static List<int> Column(string table, string field)
        {
            List<int> list = new List<int>();
            foreach (JsonElement row in ClientTables.Rows(table))
            {
                if (row.TryGetProperty(field, out JsonElement v) && v.ValueKind == JsonValueKind.Number) list.Add(v.GetInt32());
            }
            return list;
        }

        public static List<string> Strings(string table, string field)
        {
            List<string> list = new List<string>();
            foreach (JsonElement row in ClientTables.Rows(table))
            {
                if (row.TryGetProperty(field, out JsonElement v) && v.ValueKind == JsonValueKind.String) list.Add(v.GetString());
            }
            return list;
        }
    }
}
