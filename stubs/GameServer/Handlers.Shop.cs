// Stand-in for the game server: the shop (goods, purchases — billing answers unpaid unless a test declared the purchase
// paid —, VIP, month card, new-pay awards) and the gem mall (goods, exchange with the safe password, orders, addresses,
// records, gems to gold).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Protocol.Activity;
using Protocol.Common;
using Protocol.Exchange;
using Protocol.Shop;
using Protocol.Vip;

namespace GameServer
{
    public sealed partial class Handlers
    {
        private const int MaxPwdErrors = 5;

        // ---------------------------------------------------------------- shop

        private void OnShopGoods(Session s, C2S10600 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            s.Send(new S2C10600 { BlackGold = a.BlackGold, Version = c.ShopVersion, ShopDataSet = c.ShopGoods });
            s.Send(VipInfo(a));
        }

        /// <summary>A purchase: unpaid (Result 1) unless a test declared it paid; then the goods arrive by their kind.</summary>
        private void OnBuy(Session s, C2S10604 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            int id;
            ShopDataSet good = int.TryParse(m.Id, out id) ? c.ShopGoods.FirstOrDefault(g => g.Id == id) : null;
            S2C10616 reply = new S2C10616 { GoodsId = id, Sort = good != null ? good.Sort : 0, CurrencyInfo = new List<CurrencyInfo>() };
            if (good == null)
            {
                reply.Result = 2;
            }
            else if (a.PaidPurchases <= 0)
            {
                reply.Result = 1;
            }
            else
            {
                a.PaidPurchases--;
                Deliver(a, good, reply);
            }
            reply.UserGold = a.Gold;
            List<Core.Net.MessageBase> answer = new List<Core.Net.MessageBase> { reply };
            bool firstPay = false;
            if (reply.Result == 0)
            {
                answer.Add(VipInfo(a));
                if (a.NewPayAwards.Count == 0)
                {
                    // the first payment starts the new-pay awards: day 1 is ready
                    a.NewPayAwards.Add(0);
                    a.NewPayAwardEnd = Server.Now() + c.NewPayAwardSeconds;
                    firstPay = true;
                }
            }
            Action send = () =>
            {
                answer.ForEach(s.Send);
                if (firstPay)
                {
                    // the window S2C10701 opens reads the sign-in days (Menu.awardList), which only S2C10700 brings
                    OnActivity(s, null);
                    s.Send(NewPayAwardInfo(a));
                }
            };
            if (c.BillingDelayMs <= 0)
            {
                send();
                return;
            }
            // billing takes its time: the answer comes later
            Task.Delay(c.BillingDelayMs).ContinueWith(t =>
            {
                lock (mServer.Lock)
                {
                    send();
                }
            });
        }

        private void Deliver(Account a, ShopDataSet good, S2C10616 reply)
        {
            Config c = World.Config;
            switch (good.Sort / 100)
            {
                case 1:
                    a.Gold += good.Units;
                    if (good.Id == c.MonthCardId)
                    {
                        a.MonthCardDay += c.MonthCardDays;
                        a.MonthCardGold = 0;
                    }
                    int level = c.VipGiftIds.IndexOf(good.Id);
                    if (level >= 0)
                    {
                        VipGifts(a)[level] = 1;
                    }
                    break;
                case 3:
                    a.Gold += good.Units;
                    a.NewGiftState = 1;
                    break;
                case 4:
                    a.Horn += good.Units;
                    reply.CurrencyInfo.Add(new CurrencyInfo { Type = 1, Count = good.Units });
                    break;
                case 5:
                    a.Diamond += good.Units;
                    reply.CurrencyInfo.Add(new CurrencyInfo { Type = 0, Count = good.Units });
                    break;
                default:
                    a.Gold += good.Units;
                    break;
            }
            a.PayCount += good.Price;
            a.Vip = c.VipNeedPay.Count(need => a.PayCount >= need);
        }

        /// <summary>The gift list holds one entry per VIP level (1: that level's gift is bought).</summary>
        private List<int> VipGifts(Account a)
        {
            while (a.VipGifts.Count < World.Config.VipGiftIds.Count) a.VipGifts.Add(0);
            return a.VipGifts;
        }

        private S2C10610 VipInfo(Account a)
        {
            return new S2C10610 { VipLevel = a.Vip, PayCount = a.PayCount, VipGiftList = new List<int>(VipGifts(a)) };
        }

        // ---------------------------------------------------------------- new-pay awards and month card

        private S2C10701 NewPayAwardInfo(Account a)
        {
            return new S2C10701 { Time = Math.Max(0, a.NewPayAwardEnd - Server.Now()), AwardList = new List<int>(a.NewPayAwards) };
        }

        private void OnNewPayAwards(Session s, C2S10701 m)
        {
            if (s.Account == null) return;
            s.Send(NewPayAwardInfo(s.Account));
        }

        /// <summary>Claims every ready day: its gold (awardcoin "1,N") from the new-pay table.</summary>
        private void OnNewPayAwardClaim(Session s, C2S10702 m)
        {
            Account a = s.Account;
            if (a == null) return;
            List<string> coins = World.Config.NewPayAwardCoins;
            for (int i = 0; i < a.NewPayAwards.Count; i++)
            {
                if (a.NewPayAwards[i] != 0) continue;
                a.NewPayAwards[i] = 1;
                foreach (string part in i < coins.Count ? coins[i].Split(';') : new string[0])
                {
                    string[] kv = part.Split(',');
                    if (kv.Length == 2 && kv[0] == "1") a.Gold += int.Parse(kv[1]);
                }
            }
            s.Send(new S2C10702 { UserGold = a.Gold, UserGem = a.Gem, UserRank = a.Rank, HeroId = 0, Items = a.ItemList() });
        }

        private void OnMonthCardGold(Session s, C2S10503 m)
        {
            Account a = s.Account;
            if (a == null) return;
            if (a.MonthCardDay > 0 && a.MonthCardGold == 0)
            {
                a.MonthCardGold = 1;
                a.Gold += World.Config.MonthCardDailyGold;
            }
            s.Send(new S2C10503 { Gold = a.Gold });
        }

        // ---------------------------------------------------------------- gem mall

        private void OnGemMall(Session s, C2S11300 m)
        {
            Account a = s.Account;
            if (a == null) return;
            s.Send(new S2C11300
            {
                GoodsInfo = World.Config.MallGoods,
                HavePendingOrder = a.PendingOrders.Count,
                ExchangePwdSeted = a.SafePassword != null ? 1 : 0,
                ExchangeLocked = a.ExchangeLocked,
                ExchangePwdErrCount = a.ExchangeErrCount,
                HttpSvr = string.Empty,
            });
        }

        private void OnGoodsDetail(Session s, C2S11316 m)
        {
            string text;
            World.Config.MallDescribes.TryGetValue(m.GoodsId, out text);
            s.Send(new S2C11316 { GoodsId = m.GoodsId, Describe = text ?? string.Empty });
        }

        /// <summary>Exchange: the password (5 wrong in a row lock it), the gems, the stock; gold and warheads arrive at once,
        /// phone top-ups and real goods wait in the pending orders.</summary>
        private void OnExchange(Session s, C2S11301 m)
        {
            Account a = s.Account;
            if (a == null) return;
            GoodsInfo good = World.Config.MallGoods.FirstOrDefault(g => g.GoodsId == m.GoodsId);
            S2C11301 reply = new S2C11301 { GoodsId = m.GoodsId };
            if (a.ExchangeLocked == 1) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_PwdErrCountMax;
            else if (a.SafePassword == null) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_ExchangePwdNotSet;
            else if (string.IsNullOrEmpty(m.Pwd)) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_PwdNull;
            else if (m.Pwd != a.SafePassword)
            {
                a.ExchangeErrCount++;
                if (a.ExchangeErrCount >= MaxPwdErrors) a.ExchangeLocked = 1;
                reply.Result = (int)(a.ExchangeLocked == 1 ? Enums.ExchangeResult.ExchangeResult_PwdErrCountMax : Enums.ExchangeResult.ExchangeResult_PwdErr);
            }
            else if (good == null) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_SysErr;
            else if (good.Stock <= 0) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_StockErr;
            else if (a.Gem < good.Price) reply.Result = (int)Enums.ExchangeResult.ExchangeResult_NoEnoughGem;
            else
            {
                a.ExchangeErrCount = 0;
                a.Gem -= good.Price;
                good.Stock--;
                if (good.Type == 1) a.Gold += good.Units;
                else if (good.Type == 4) a.Items[1003] = (a.Items.TryGetValue(1003, out int n) ? n : 0) + good.Units;
                else a.PendingOrders.Add(new PendingOrderInfo { OrderId = World.NextOrderId++, GoodsId = good.GoodsId, GoodsType = good.Type, Icon = good.Icon, Name = good.Name });
                World.Exchanges.Add(new ExchangeInfo { Name = good.Name, Count = 1, ExchangeTime = Server.Now(), Account = a.Name });
            }
            reply.PwdErrCount = a.ExchangeErrCount;
            reply.Gem = a.Gem;
            reply.HavePendingOrder = a.PendingOrders.Count;
            s.Send(reply);
            if (reply.Result != (int)Enums.ExchangeResult.ExchangeResult_OK) return;
            if (good.Type == 1) s.Send(new Protocol.Attr.S2C11207 { Gold = a.Gold });
            else if (good.Type == 4) s.Send(ItemCounts(a));
        }

        private void OnPendingOrders(Session s, C2S11303 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C11303 { OrderInfo = s.Account.PendingOrders });
        }

        /// <summary>A pending order leaves the list for "my orders" once its kind's details are given.</summary>
        private int TakeOrder(Account a, int orderId, Func<PendingOrderInfo, bool> kind)
        {
            PendingOrderInfo order = a.PendingOrders.FirstOrDefault(o => o.OrderId == orderId);
            if (order == null || !kind(order)) return (int)Enums.UseOrderResult.UseOrderResult_StatusErr;
            a.PendingOrders.Remove(order);
            a.Orders.Add(new OrderInfo { OrderId = order.OrderId, GoodsId = order.GoodsId, Name = order.Name, ExchangeTime = Server.Now(), Ststus = 1 });
            return 0;
        }

        private void OnProcessOrder(Session s, C2S11304 m)
        {
            Account a = s.Account;
            if (a == null) return;
            PendingOrderInfo order = a.PendingOrders.FirstOrDefault(o => o.OrderId == m.OrderId);
            GoodsInfo good = order == null ? null : World.Config.MallGoods.FirstOrDefault(g => g.GoodsId == order.GoodsId);
            int result = TakeOrder(a, m.OrderId, o => o.GoodsType == 1 || o.GoodsType == 4);
            if (result == 0 && good != null)
            {
                if (order.GoodsType == 1) a.Gold += good.Units;
                else a.Items[1003] = (a.Items.TryGetValue(1003, out int n) ? n : 0) + good.Units;
            }
            s.Send(new S2C11304 { Result = result, UserGold = a.Gold, OrderInfo = a.PendingOrders });
        }

        private void OnPhoneTopUp(Session s, C2S11305 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result = string.IsNullOrEmpty(m.PhoneNum) ? (int)Enums.UseOrderResult.UseOrderResult_SysErr : TakeOrder(a, m.OrderId, o => o.GoodsType == 2);
            s.Send(new S2C11305 { Result = result, OrderInfo = a.PendingOrders });
        }

        private void OnRealGoods(Session s, C2S11309 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result = a.Addresses.Any(x => x.AdrId == m.AdrId) ? TakeOrder(a, m.OrderId, o => o.GoodsType == 3) : (int)Enums.UseOrderResult.UseOrderResult_AddrErr;
            s.Send(new S2C11309 { Result = result, OrderInfo = a.PendingOrders });
        }

        private void OnAddAddress(Session s, C2S11306 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result = 0;
            if (m.AdrInfo == null || m.AdrInfo.Count == 0 || a.Addresses.Count >= World.Config.MaxAddresses)
            {
                result = (int)Enums.AddAddressResult.AddAddressResult_SysErr;
            }
            else
            {
                AddressInfo info = m.AdrInfo[0];
                a.Addresses.Add(new AddressInfo { AdrId = World.NextAddressId++, Address = info.Address, Name = info.Name, PhoneNum = info.PhoneNum });
            }
            s.Send(new S2C11306 { Result = result, AdrInfo = a.Addresses });
        }

        private void OnDelAddress(Session s, C2S11307 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int removed = a.Addresses.RemoveAll(x => x.AdrId == m.AdrId);
            s.Send(new S2C11307 { Result = removed > 0 ? 0 : (int)Enums.DelAddressResult.DelAddressResult_NotExist, AdrInfo = a.Addresses });
        }

        private void OnAddresses(Session s, C2S11308 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C11308 { Result = s.Account.Addresses });
        }

        private void OnMyOrders(Session s, C2S11310 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C11310 { OrderInfo = s.Account.Orders });
        }

        /// <summary>The exchange records: Type 1 today's, Type 2 all; newest first, Count from Index.</summary>
        private void OnExchangeRecords(Session s, C2S11311 m)
        {
            int today = Server.Now() - Server.Now() % 86400;
            List<ExchangeInfo> page = World.Exchanges.Where(e => m.Type != 1 || e.ExchangeTime >= today)
                .Reverse().Skip(Math.Max(0, m.Index)).Take(Math.Max(0, m.Count)).ToList();
            s.Send(new S2C11311 { Index = m.Index, Count = page.Count, ExchangeInfo = page });
        }

        private void OnGemToGold(Session s, C2S11314 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result = 1;
            if (m.Gem > 0 && m.Gem <= a.Gem)
            {
                a.Gem -= m.Gem;
                a.Gold += m.Gem * World.Config.GemGoldRate;
                result = 0;
            }
            s.Send(new S2C11314 { Result = result, Gem = a.Gem, Gold = a.Gold });
        }
    }
}
