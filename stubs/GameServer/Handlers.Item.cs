// Stand-in for the game server: the backpack's answers (buy, sell, give an item, the records, the trade rate, a
// receiver's name) and the warhead ranking, from the accounts' items and money and the item prices.
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol.Attr;
using Protocol.Common;
using Protocol.Item;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // ItemGiftResult
        private const int GiftOk = 0, GiftCurrencyErr = 1, GiftItemCountErr = 2, GiftItemErr = 3, GiftPwdErr = 4,
            GiftReceiverErr = 5, GiftVipErr = 7;

        /// <summary>Every item count the account has had, zeros too, so that a count that fell to 0 updates.</summary>
        private static S2C11500 ItemCounts(Account a)
        {
            return new S2C11500 { Items = a.Items.Select(p => new ItemInfo { Id = p.Key, Count = p.Value }).ToList() };
        }

        private static void SendMoney(Session s, Account a)
        {
            s.Send(new S2C11207 { Gold = a.Gold });
            s.Send(new S2C11208 { Gem = a.Gem });
            s.Send(new S2C11209 { Diamond = a.Diamond });
        }

        /// <summary>Buys Count of an item at its price: 0 done, 1 not enough money, 2 no such item or count.</summary>
        private void OnBuyItem(Session s, C2S11501 m)
        {
            Account a = s.Account;
            if (a == null) return;
            ItemPrice p = World.Config.Price((int)m.Id);
            long cost = p == null ? 0 : (long)p.BuyCost * m.Count;
            int result = p == null || m.Count == 0 || m.Count > 999 ? 2 : cost > a.Money(p.BuyCostType) ? 1 : 0;
            if (result == 0)
            {
                a.AddMoney(p.BuyCostType, -(int)cost);
                a.Items[p.Id] = a.Count(p.Id) + (int)m.Count;
                s.Send(ItemCounts(a));
                SendMoney(s, a);
            }
            s.Send(new S2C11501 { Result = result });
        }

        /// <summary>Sells Count of an owned item at its sell price: 0 done, 1 not that many, 2 no such item.</summary>
        private void OnSellItem(Session s, C2S11505 m)
        {
            Account a = s.Account;
            if (a == null) return;
            ItemPrice p = World.Config.Price((int)m.ItemId);
            int result = p == null ? 2 : m.Count == 0 || m.Count > a.Count(p.Id) ? 1 : 0;
            if (result == 0)
            {
                a.Items[p.Id] -= (int)m.Count;
                a.AddMoney(p.SellCostType, p.SellCost * (int)m.Count);
                s.Send(ItemCounts(a));
                SendMoney(s, a);
            }
            s.Send(new S2C11505 { Result = result, ItemId = m.ItemId, Count = m.Count });
        }

        private void OnTradeRate(Session s, C2S11503 m)
        {
            s.Send(new S2C11503 { Rate = (ushort)World.Config.TradeRate });
        }

        /// <summary>A player's name by id; an empty name when there is no such player.</summary>
        private void OnGiveUserName(Session s, C2S11509 m)
        {
            Account other = World.ByUin((int)m.Uin);
            s.Send(new S2C11509 { Uin = m.Uin, Name = other != null ? other.Name : string.Empty });
        }

        /// <summary>Gives items to another player: the safe password, the receiver, the count and the gold for the tax.</summary>
        private void OnGiveItem(Session s, C2S11504 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            Account to = World.ByUin((int)m.Uin);
            ItemPrice p = c.Price((int)m.ItemId);
            long tax = p == null ? 0 : (long)p.SellCost * m.Count * c.TradeRate / 100;
            int result;
            if (a.SafePassword == null || a.SafePassword != m.Pwd) result = GiftPwdErr;
            else if (a.Vip < c.GiveVipLevel) result = GiftVipErr;
            else if (to == null || to == a) result = GiftReceiverErr;
            else if (p == null) result = GiftItemErr;
            else if (m.Count == 0 || m.Count > a.Count(p.Id)) result = GiftItemCountErr;
            else if (tax > a.Gold) result = GiftCurrencyErr;
            else result = GiftOk;
            if (result == GiftOk)
            {
                a.Items[p.Id] -= (int)m.Count;
                a.Gold -= (int)tax;
                to.Items[p.Id] = to.Count(p.Id) + (int)m.Count;
                uint trade = World.NextTradeId(), today = uint.Parse(DateTime.Now.ToString("yyyyMMdd")); // the records' dates are yyyyMMdd numbers
                a.GiveRecords.Insert(0, new ItemGiveInfo { Uin = m.Uin, Name = to.Name, Date = today, ItemId = m.ItemId, Count = m.Count, IdTrade = trade });
                to.ReceiveRecords.Insert(0, new ItemReceiveInfo { Uin = (uint)a.Uin, Name = a.Name, Date = today, ItemId = m.ItemId, Count = m.Count, IdTrade = trade });
                s.Send(ItemCounts(a));
                s.Send(new S2C11207 { Gold = a.Gold });
                foreach (Session other in mServer.SessionsOf(to.Uin))
                {
                    other.Send(ItemCounts(to));
                }
            }
            s.Send(new S2C11504 { Result = result, Uin = m.Uin, ItemId = m.ItemId, Count = m.Count });
        }

        private void OnGiveRecords(Session s, C2S11506 m)
        {
            if (s.Account == null) return;
            List<ItemGiveInfo> page = Page(s.Account.GiveRecords, m.BeginIndex, m.Count);
            s.Send(new S2C11506 { BeginIndex = m.BeginIndex, Count = page.Count, Gives = page });
        }

        private void OnReceiveRecords(Session s, C2S11507 m)
        {
            if (s.Account == null) return;
            List<ItemReceiveInfo> page = Page(s.Account.ReceiveRecords, m.BeginIndex, m.Count);
            s.Send(new S2C11507 { BeginIndex = m.BeginIndex, Count = page.Count, Recvs = page });
        }

        /// <summary>The warhead ranking from BeginRank (the first is 1), Count places.</summary>
        private void OnWarheadRanks(Session s, C2S11508 m)
        {
            List<DanTouRankInfo> page = Page(World.WarheadRanks(), m.BeginRank - 1, m.Count).Select(a => new DanTouRankInfo
            {
                Uin = (uint)a.Uin, Name = a.Name, FaceId = (short)a.Face, Signature = a.Signature, Count = (uint)a.Count(Config.WarheadId),
            }).ToList();
            s.Send(new S2C11508 { BeginRank = m.BeginRank, Count = page.Count, RankInfos = page });
        }

        private static List<T> Page<T>(List<T> list, int begin, int count)
        {
            begin = Math.Max(0, begin);
            return list.Skip(begin).Take(Math.Max(0, Math.Min(count, 100))).ToList();
        }
    }
}
