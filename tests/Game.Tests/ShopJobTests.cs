using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core;
using Core.Panel;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shop jobs as a player: the gem mall (exchange, orders, addresses), the shop and its purchases (the server stand-in
    /// answers unpaid; a test declares a purchase paid with /test/set PaidPurchases), the VIP panel, the newbie gift and
    /// the recharge rewards window.
    /// </summary>
    public class ShopJobTests
    {
        private const string Me = "/test/set?uin=100001&";

        private static GameSession LoggedIn(string config = null)
        {
            GameSession s = GameSession.Start();
            if (config != null)
            {
                s.ServerGet("/test/config?" + config);
            }
            s.ToLobby();
            return s;
        }

        private static void Set(GameSession s, string fields)
        {
            s.ServerGet(Me + fields);
        }

        /// <summary>A message box shows the text; OK closes it.</summary>
        private static void Box(GameSession s, string text)
        {
            Assert.True(s.Until(text, 20), "no \"" + text + "\" on\n" + s.Screen());
            s.Click("PopupTips/btnOk");
        }

        private static void Shows(GameSession s, string text)
        {
            Assert.True(s.Until(text, 20), "no \"" + text + "\" on\n" + s.Screen());
        }

        private static void OpenExchange(GameSession s, int good)
        {
            s.Click("lstGoods/[" + good + "]/btn");
            s.Wait(0.3);
            s.Click("ExchangePanel/btnExchange");
            s.Wait(0.3);
        }

        private static void Exchange(GameSession s, int good, string pwd)
        {
            OpenExchange(s, good);
            s.Type("PopupPanel/txtExchangePwd", pwd);
            s.Click("PopupPanel/btnExchange");
        }

        private static void ReopenMall(GameSession s)
        {
            s.Click("GemMallPanel/banner/btnBack");
            s.Click("btnExchangeMall");
            s.Wait(0.3);
        }

        [Fact]
        public void GemMallOpensOnlyWithItsSwitchAndExchangesGoods()
        {
            using GameSession s = LoggedIn("Switches=[0,0,0,0,0,0,1,0,0,0,0,0,0,0,0,0]");
            // switch 6 closed: the mall refuses to open
            s.Click("btnExchangeMall");
            s.Wait(0.5);
            Assert.DoesNotContain("GemMallPanel", s.Screen());
            s.ServerGet("/test/push?uin=100001&msg=10012&SwitchInfo=" + Uri.EscapeDataString("[{\"Type\":6,\"Status\":0,\"Channel\":\"\"}]"));
            s.Wait(0.3);
            Set(s, "SafePassword=1234");
            s.Click("btnExchangeMall");
            Shows(s, "lstGoods: list items=3");
            string screen = s.Screen();
            // warheads are not open for this player: their goods are hidden
            Assert.Contains("lstGoods: list items=3", screen);
            Assert.Contains("\"10万金币\"", screen);
            Assert.DoesNotContain("弹头x10", screen);
            // the good's detail comes from C2S11316; no gems yet
            s.Click("lstGoods/[0]/btn");
            s.Wait(0.3);
            Shows(s, "txtDetails: text \"兑换后立即到账10万金币\"");
            Assert.Contains("<- 11316", s.ServerOutput);
            s.Click("ExchangePanel/btnExchange");
            s.Wait(0.3);
            s.Type("PopupPanel/txtExchangePwd", "1234");
            s.Click("PopupPanel/btnExchange");
            Box(s, "奖章不足");
            s.Click("frameInfo_2/btnClose");
            // with gems: the gold arrives in an award popup and the gems drop by the price
            Set(s, "Gem=500");
            Exchange(s, 0, "1234");
            Shows(s, "AwardpopPanel");
            Shows(s, "labGemCount: label \"490\"");
            Shows(s, "labGoldCount: label \"110000\"");
            s.Click("AwardpopPanel/btnOk");
            // the last stock goes to someone else meanwhile
            s.ServerGet("/test/config?MallGoods=" + Uri.EscapeDataString("[{\"GoodsId\":1,\"Price\":10,\"Stock\":0,\"Icon\":1,\"Name\":\"10万金币\",\"Type\":1,\"Units\":100000}]"));
            Exchange(s, 0, "1234");
            Box(s, "库存不足");
            ReopenMall(s);
            Shows(s, "c1=2:soldout");
        }

        [Fact]
        public void ExchangePasswordRules()
        {
            using GameSession s = LoggedIn();
            Set(s, "Gem=500");
            s.Click("btnExchangeMall");
            s.Wait(0.3);
            // no safe password yet: the popup asks to set one
            OpenExchange(s, 0);
            Shows(s, "PopupPanel: c1=0:unsetPwd");
            s.Click("frameInfo/btnClose");
            Set(s, "SafePassword=1234");
            ReopenMall(s);
            // empty, then wrong
            OpenExchange(s, 0);
            s.Click("PopupPanel/btnExchange");
            Box(s, "请输入安全密码");
            s.Type("PopupPanel/txtExchangePwd", "1111");
            s.Click("PopupPanel/btnExchange");
            Box(s, "兑换密码错误");
            s.Click("frameInfo_2/btnClose");
            // the tries left show the next time
            ReopenMall(s);
            OpenExchange(s, 0);
            Shows(s, "已输错1次，您还有4次机会");
            // the fifth wrong one locks
            Set(s, "ExchangeErrCount=4");
            s.Type("PopupPanel/txtExchangePwd", "1111");
            s.Click("PopupPanel/btnExchange");
            Box(s, "连续输错密码次数达到上限");
            s.Click("frameInfo_2/btnClose");
            ReopenMall(s);
            OpenExchange(s, 0);
            Shows(s, "密码已被锁定");
            // locked: the exchange button only closes, even with the right password
            s.Click("PopupPanel/btnExchange");
            Assert.DoesNotContain("PopupPanel", s.Screen());
        }

        [Fact]
        public void GemMallOrdersAreProcessedByKindAndListed()
        {
            using GameSession s = LoggedIn();
            Set(s, "Gem=500&SafePassword=1234&PendingOrders=" + Uri.EscapeDataString(
                "[{\"OrderId\":90,\"GoodsId\":1,\"GoodsType\":1,\"Icon\":1,\"Name\":\"10万金币\"}]"));
            s.Click("btnExchangeMall");
            s.Wait(0.3);
            // a phone top-up waits in the pending orders
            Exchange(s, 1, "1234");
            Box(s, "物品需要至“待处理订单”中进行再次确认");
            s.Click("btnTabPending");
            s.Wait(0.3);
            Shows(s, "lstPengdings: list items=2");
            // the gold voucher: C2S11304
            s.Click("lstPengdings/[0]/btn");
            Box(s, "订单提交受理成功");
            Assert.Contains("<- 11304", s.ServerOutput);
            // the top-up: a phone number that passes the check
            s.Click("lstPengdings/[0]/btn");
            s.Wait(0.3);
            s.Type("PopupPanel/txtRechargePhone", "12345");
            s.Click("PopupPanel/btnRechargeComit");
            Box(s, "请输入正确的手机号码");
            s.Type("PopupPanel/txtRechargePhone", "13800138000");
            s.Click("PopupPanel/btnRechargeComit");
            Box(s, "订单提交受理成功");
            Shows(s, "lstPengdings: list items=0");
            // real goods: an address is picked
            s.Click("btnTabMall");
            s.Wait(0.3);
            Set(s, "Addresses=" + Uri.EscapeDataString("[{\"AdrId\":1,\"Address\":\"北京市海淀区1号\",\"Name\":\"张三\",\"PhoneNum\":\"13900139000\"}]"));
            Exchange(s, 2, "1234");
            Box(s, "待处理订单");
            s.Click("btnTabPending");
            s.Wait(0.3);
            s.Click("lstPengdings/[0]/btn");
            s.Wait(0.3);
            Shows(s, "txtAddr: text \"北京市海淀区1号\"");
            s.Click("PopupPanel/btnAddrComit");
            Box(s, "订单提交受理成功");
            Assert.Contains("<- 11309", s.ServerOutput);
            // my orders and the exchange records
            s.Click("btnTabOrder");
            Shows(s, "lstOrders: list items=3");
            string orders = s.Screen();
            Assert.Contains("lstOrders: list items=3", orders);
            Assert.Contains("txtState: text \"受理中\"", orders);
            Assert.Contains("txtName: text \"充电宝\"", orders);
            s.Click("btnTabHistory");
            Shows(s, "lstHistorys: list items=2");
            string history = s.Screen();
            Assert.Contains("lstHistorys: list items=2", history);
            Assert.Contains("txtAccountName: text \"玩家100001\"", history);
            Assert.Contains("<- 11311", s.ServerOutput);
        }

        [Fact]
        public void AddressChecks()
        {
            using GameSession s = LoggedIn();
            Set(s, "PendingOrders=" + Uri.EscapeDataString("[{\"OrderId\":7,\"GoodsId\":3,\"GoodsType\":3,\"Icon\":3,\"Name\":\"充电宝\"}]"));
            s.Click("btnExchangeMall");
            s.Wait(0.3);
            s.Click("btnTabPending");
            s.Wait(0.3);
            s.Click("lstPengdings/[0]/btn");
            s.Wait(0.3);
            // no address chosen
            s.Click("PopupPanel/btnAddrComit");
            Box(s, "请选择或填写完整的收货地址");
            // a new address needs all three fields and a phone that passes the check
            s.Click("PopupPanel/btnSetAddr");
            s.Type("PopupPanel/txtReceiverAddr", "北京市海淀区1号");
            s.Type("PopupPanel/txtReceiver", "张三");
            s.Click("PopupPanel/btnReceiverComit");
            Box(s, "请选择或填写完整的收货地址");
            s.Type("PopupPanel/txtReceiverPhone", "123");
            s.Click("PopupPanel/btnReceiverComit");
            Box(s, "请输入正确的手机号码");
            s.Type("PopupPanel/txtReceiverPhone", "13900139000");
            s.Click("PopupPanel/btnReceiverComit");
            s.Wait(0.3);
            Shows(s, "lstAddr: list items=1");
            Assert.Contains("<- 11306", s.ServerOutput);
            // at most five
            string four = "";
            for (int i = 2; i <= 5; i++)
            {
                four += ",{\"AdrId\":" + (10 + i) + ",\"Address\":\"地址" + i + "\",\"Name\":\"李四\",\"PhoneNum\":\"13900139000\"}";
            }
            Set(s, "Addresses=" + Uri.EscapeDataString("[{\"AdrId\":1,\"Address\":\"北京市海淀区1号\",\"Name\":\"张三\",\"PhoneNum\":\"13900139000\"}" + four + "]"));
            s.Click("PopupPanel/frameInfo_4/btnClose");
            s.Click("lstPengdings/[0]/btn");
            s.Wait(0.3);
            Shows(s, "lstAddr: list items=5");
            s.Click("PopupPanel/btnSetAddr");
            Shows(s, "您输入的地址数量已达上限");
            // deleting one
            s.Click("lstAddr/[0]/btnDel");
            s.Wait(0.3);
            Shows(s, "lstAddr: list items=4");
            Assert.Contains("<- 11307", s.ServerOutput);
        }

        [Fact]
        public void ShopPurchasesAreUnpaidUntilTheTestPaysAndThenArrive()
        {
            using GameSession s = LoggedIn();
            s.Click("btnMall");
            Shows(s, "list: list items=4");
            string screen = s.Screen();
            // four gold goods, the black-gold one hidden from this player
            Assert.Contains("list: list items=4", screen);
            Assert.Contains("\"6万金币\"", screen);
            Assert.DoesNotContain("900万金币", screen);
            // billing answers unpaid
            s.Click("list/[0]/btnBuy");
            Shows(s, "支付失败(1)：1");
            // paid: the gold arrives
            Set(s, "PaidPurchases=2");
            s.Click("list/[0]/btnBuy");
            Shows(s, "RewardresultsPanel");
            Shows(s, "txtCount: text \"60000\"");
            Shows(s, "labGoldCount: label \"70000\"");
            s.Click("RewardresultsPanel/btnOk");
            // diamonds
            s.Click("btnTabDiamond");
            s.Wait(0.3);
            s.Click("list/[0]/btnBuy");
            Shows(s, "RewardresultsPanel");
            Shows(s, "cType=1:diamond");
            Shows(s, "labDiamondCount: label \"60\"");
            s.Click("RewardresultsPanel/btnOk");
            // a black-gold player sees the black-gold good
            Set(s, "BlackGold=1");
            s.Click("btnTabGold");
            s.Click("BuyPanel/userInfo/btnBack");
            s.Click("btnMall");
            s.Wait(0.3);
            Shows(s, "\"900万金币\"");
            // a second click while billing is at work is refused for 3 s
            s.ServerGet("/test/config?BillingDelayMs=300");
            s.Click("list/[1]/btnBuy");
            s.Click("list/[1]/btnBuy");
            Shows(s, "服务器正在处理定单，请稍后再试");
            Assert.True(s.Until("支付失败(2)：1", 30), s.Screen());
            Assert.Equal(4, s.ServerOutput.Split("<- 10604").Length - 1);
            // a server prompt that sends the player to the cannons closes the mall
            BattleJobTests.Push(s, 11100, "{\"Id\":11,\"Type\":1,\"Content\":\"去炮台\"}");
            Box(s, "去炮台");
            Shows(s, "relievelocked(Clone)");
            Assert.DoesNotContain("BuyPanel", s.Screen());
        }

        [Fact]
        public void VipPanelShowsLevelsProgressAndSellsTheGift()
        {
            using GameSession s = LoggedIn();
            Set(s, "Vip=1&PayCount=30");
            s.Click("btnVip");
            Shows(s, "ProgressVIP: progress 30/100");
            string screen = s.Screen();
            // the levels and privileges from the VIP table, the progress to level 2 (100 paid)
            Assert.Contains("VIPList: list items=5", screen);
            Assert.Contains("txtVIP: text \"会员2特权\"", screen);
            Assert.Contains("经验加成10%；专属武器：雷霆战机", screen);
            Assert.Contains("ProgressVIP: progress 30/100", screen);
            Assert.Contains("再充值[color=#FF4040]70元[/color]", screen);
            // level 1's gift: unpaid first, then paid
            s.Click("VIPList/[0]/btnBuyGiftVIP");
            Shows(s, "支付失败(102)：1");
            s.Wait(0.5);
            Set(s, "PaidPurchases=1");
            s.Click("VIPList/[0]/btnBuyGiftVIP");
            Shows(s, "RewardresultsPanel");
            Shows(s, "txtCount: text \"50000\"");
            s.Click("RewardresultsPanel/btnOk");
            s.Wait(0.3);
            Shows(s, "ctrlBuyGift=1:bought");
            // the daily VIP award
            s.ServerGet("/test/push?uin=100001&msg=11502&Items=" + Uri.EscapeDataString("[{\"Id\":1001,\"Count\":2}]"));
            Shows(s, "会员每日奖励");
        }

        [Fact]
        public void NewbieGiftCountsDownAndIsGoneOnceBought()
        {
            using GameSession s = LoggedIn();
            Shows(s, "btnNewbieGift");
            s.Click("btnNewbieGift");
            Shows(s, "txtGiftName02: text \"6元新手礼包\"");
            string screen = s.Screen();
            // the countdown from S2C10006 (24 h for a new account)
            Assert.Contains("txtTime: text \"23:59:5", screen);
            Assert.Contains("txtGiftName02: text \"6元新手礼包\"", screen);
            Assert.Contains("btnGiftBuy02: button \"￥6 购买\"", screen);
            s.Click("btnGiftBuy02");
            Shows(s, "支付失败(302)：1");
            s.Wait(0.5);
            Set(s, "PaidPurchases=1");
            s.Click("btnGiftBuy02");
            Shows(s, "PaysuccessPanel");
            Shows(s, "labGoldCount: label \"160000\"");
            s.Wait(0.3);
            screen = s.Screen();
            Assert.DoesNotContain("NewbieGiftPanel", screen);
            Assert.DoesNotContain("btnNewbieGift", screen);
        }

        [Fact]
        public void FirstPaymentOpensTheRechargeRewardsWindow()
        {
            using GameSession s = LoggedIn();
            Set(s, "PaidPurchases=1");
            s.Click("btnMall");
            s.Wait(0.3);
            s.Click("list/[0]/btnBuy");
            // after the first payment S2C10700 (the sign-in days the window reads) then S2C10701: NewPayAwardMgr loads the NGUI window
            Shows(s, "game_num: label \"100001\"");
            string screen = s.Screen();
            Assert.Contains("game_num: label \"100001\"", screen);
            Assert.Contains("num: label \"第 8 天\"", screen);
            Assert.Contains("btn_1: toggle=on", screen);
            // nothing sets Menu.goNewPayAward and Start hides the new-pay tab btn_4: C2S10701 is never sent
            Assert.DoesNotContain("<- 10701", s.ServerOutput);
            // its mall button opens the shop and closes the window
            s.Click("jinbi_kuang/game_num/Sprite");
            s.Wait(0.3);
            screen = s.Screen();
            Assert.DoesNotContain("landingactivitie(Clone)", screen);
            Assert.Contains("BuyPanel", screen);
        }

        /// <summary>
        /// The gold exchange in this process (like the rankings): no button opens ExchangeGoldPanel, so the test opens it by its registered name
        /// (GemMallModule registers "GemMall.ExchangeGoldPanel") once the program is in the lobby.
        /// </summary>
        [Collection("Engine")]
        public class ExchangeGold
        {
            private static GObject Obj(string path)
            {
                return (GObject)Host.ScreenTree.Find(path).Target;
            }

            [Fact]
            public void GemsBecomeGoldWithinTheSliderRange()
            {
                using InProcessGame game = new InProcessGame();
                lock (game.Server.Lock)
                {
                    game.Server.World.Create(SystemInfo.deviceUniqueIdentifier).Gem = 5;
                }
                game.ToLobby();
                Singleton<PanelMgr>.Inst.OpenPanel("ExchangeGoldPanel");
                game.Frames(() => game.Shows("ExchangeGoldPanel"), 2);
                // from 1 to the gems held: 1 gem is 100 gold
                Assert.Contains("allNum: text \"5\"", Host.ScreenTree.Print());
                Assert.Contains("ExchangeNum: text \"1\"", Host.ScreenTree.Print());
                Assert.False(Obj("SliderNumAndBtn/btnSub").enabled);
                // a drag to 0 goes back to 1; a drag to 3 and two steps up reach the gems held
                GSlider slider = (GSlider)Obj("SliderNumAndBtn/SliderNum");
                game.Click("SliderNumAndBtn/btnAdd");
                Assert.Contains("ExchangeNum: text \"2\"", Host.ScreenTree.Print());
                slider.value = 0;
                slider.onChanged.Call();
                Assert.Contains("ExchangeNum: text \"1\"", Host.ScreenTree.Print());
                Assert.False(Obj("SliderNumAndBtn/btnSub").enabled);
                slider.value = 3;
                slider.onChanged.Call();
                Assert.Contains("兑换[color=#ffec4e]300[/color]金币", Host.ScreenTree.Print());
                game.Click("SliderNumAndBtn/btnAdd");
                game.Click("SliderNumAndBtn/btnAdd");
                Assert.Contains("ExchangeNum: text \"5\"", Host.ScreenTree.Print());
                Assert.Contains("兑换[color=#ffec4e]500[/color]金币", Host.ScreenTree.Print());
                Assert.False(Obj("SliderNumAndBtn/btnAdd").enabled);

                game.Click("ExchangeGoldPanel/btnExchange");
                game.Frames(() => game.Shows("RewardresultsPanel"), 5);
                game.Frames(() => game.Shows("labGoldCount: label \"10500\""), 2);
                Assert.Contains("txtCount: text \"500\"", Host.ScreenTree.Print());
                Assert.Contains("labGemCount: label \"0\"", Host.ScreenTree.Print());
                Assert.DoesNotContain("ExchangeGoldPanel", Host.ScreenTree.Print());
                game.Click("RewardresultsPanel/btnOk");

                // no gems left: nothing to exchange
                Singleton<PanelMgr>.Inst.OpenPanel("ExchangeGoldPanel");
                game.Frames(() => game.Shows("ExchangeGoldPanel"), 2);
                Assert.False(Obj("ExchangeGoldPanel/btnExchange").enabled);
                Assert.False(Obj("SliderNumAndBtn/btnAdd").enabled);
            }
        }
    }
}
