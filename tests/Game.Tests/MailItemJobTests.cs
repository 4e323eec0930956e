using System;
using System.Linq;
using System.Text.RegularExpressions;
using Data.Model.Item;
using Module.Item.Enum;
using Protocol.Item;
using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>Mail, the backpack, giving items, the give records and warheads.</summary>
    public class MailItemJobTests
    {
        // the first account a fresh server makes
        private const int Me = 100001;

        private static void Login(GameSession s)
        {
            s.ToLobby();
            s.Wait(0.5);
        }

        /// <summary>A /test/ call with its values escaped (JSON in the query).</summary>
        private static string Call(GameSession s, string path, params string[] pairs)
        {
            string q = string.Join("&", Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i] + "=" + Uri.EscapeDataString(pairs[2 * i + 1])));
            return s.ServerGet(path + "?" + q);
        }

        /// <summary>Gives the player items: the server's state, then the push the client reads them from.</summary>
        private static void SetItems(GameSession s, int uin, string counts, string infos)
        {
            Call(s, "/test/set", "uin", uin.ToString(), "Items", counts);
            Call(s, "/test/push", "uin", uin.ToString(), "msg", "11500", "Items", infos);
        }

        /// <summary>Runs frames until the text shows (a server's answer takes real time, frames are fast).</summary>
        private static void Expect(GameSession s, string text, double seconds = 5)
        {
            Assert.True(s.Until(text, seconds), text + "\n--- screen\n" + s.Screen() + "\n--- server\n" + s.ServerOutput);
        }

        private static string Mails(long now)
        {
            return "[{\"MailId\":100,\"CreateTime\":" + (now - 60) + ",\"Title\":\"补偿\",\"Content\":\"附件请查收\",\"Attachments\":[{\"Id\":1001,\"Count\":3},{\"Id\":1002,\"Count\":2}]},"
                + "{\"MailId\":101,\"CreateTime\":" + (now - 20 * 86400) + ",\"Title\":\"旧邮件\",\"Content\":\"过期了\",\"Attachments\":[{\"Id\":1001,\"Count\":1}]},"
                + "{\"MailId\":102,\"Status\":2,\"CreateTime\":" + (now - 120) + ",\"Title\":\"已领取\",\"Content\":\"别处领过了\",\"Attachments\":[{\"Id\":1002,\"Count\":1}]}]";
        }

        private static void PushMails(GameSession s)
        {
            string mails = Mails(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Call(s, "/test/set", "uin", Me.ToString(), "Mails", mails);
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "11401", "Mails", mails);
            // S2C11401: unread mails light the mail button's red dot
            Expect(s, "btnMail: button \"\" ctrlTips=1:HaveTips");
        }

        [Fact]
        public void MailListReadClaimAndDelete()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            PushMails(s);
            s.Click("btnMail");
            string screen = s.Screen();
            Assert.Contains("txtMailNum: text \"4/50\"", screen);   // the welcome mail and three more
            Assert.Contains("txtTitle: text \"补偿\"", screen);
            // reading: C2S11402
            s.Select("listMail", 1);
            screen = s.Screen();
            Assert.Contains("txtContent: text \"附件请查收\"", screen);
            Assert.Contains("mailInfo: ctrlType=0:hasAttach", screen);
            // claiming: C2S11404 -> S2C11405, the award popup with the attachments, the backpack gets them
            s.Click("mailInfo/btnRev");
            Expect(s, "AwardpopPanel");
            screen = s.Screen();
            Assert.Contains("txtCount: text \"3\"", screen.Substring(screen.IndexOf("AwardpopPanel")));
            Assert.Contains("mailInfo: ctrlType=1:noAttach", screen);
            s.Click("AwardpopPanel/btnOk");
            // deleting: C2S11403
            s.Click("mailInfo/btnDel");
            Assert.Contains("txtMailNum: text \"3/50\"", s.Screen());
            s.Key("Escape");
            s.Click("btnBag");
            Expect(s, "txtItemNum: text \"3个\"");
            Assert.Contains("<- 11402", s.ServerOutput);
            Assert.Contains("<- 11403", s.ServerOutput);
        }

        [Fact]
        public void ExpiredAndClaimedMailsAreRefusedAndAClaimIsSentOnce()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            PushMails(s);
            s.Click("btnMail");
            // more than 15 days old: refused on the client, nothing sent
            s.Select("listMail", 3);
            Assert.Contains("txtTitle: text \"旧邮件\"", s.Screen());
            s.Click("mailInfo/btnRev");
            Expect(s, "逾期邮件，无法提取", 1);
            s.Click("MsgBoxPanel/btnOk");
            // claimed elsewhere: one C2S11404, the server's refusal shows
            s.Select("listMail", 2);
            Assert.Contains("txtTitle: text \"已领取\"", s.Screen());
            s.Click("mailInfo/btnRev");
            Expect(s, "附件已经被提取，提取邮件附件失败");
            s.Wait(0.5);
            Assert.Equal(1, Count(s.ServerOutput, "<- 11404"));
            Assert.Equal(1, Count(s.ServerOutput, "-> 11405"));
        }

        [Fact]
        public void BackpackBuyAndSellWithinTheTradeLimits()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            SetItems(s, Me, "{\"1001\":5}", "[{\"Id\":1001,\"Count\":5}]");
            s.Click("btnBag");
            Expect(s, "txtItemNum: text \"5个\"");
            string screen = s.Screen();
            Assert.Contains("ItemName: text \"狂暴\"", screen);
            Assert.Contains("txtItemPrice: text \"2000金币/个\"", screen);
            // buying: at most what 10000 gold pays for at 2000 each
            s.Click("ItemDetails/btnBuy");
            s.Type("TradePanel/NumUpDown", "99");
            screen = s.Screen();
            Assert.Contains("txtNum: input \"5\"", screen);
            Assert.Contains("zuanshiNum: text \"10000\"", screen);
            s.Type("TradePanel/NumUpDown", "3");
            s.Click("TradePanel/btnBuyItem");
            Expect(s, "txtItemNum: text \"8个\"");
            Expect(s, "labGoldCount: label \"4000\"");
            // selling: at most what is owned, at 1000 gold each
            s.Click("ItemDetails/btnSell");
            s.Type("TradePanel/NumUpDown", "20");
            Assert.Contains("txtNum: input \"8\"", s.Screen());
            s.Type("TradePanel/NumUpDown", "2");
            s.Click("TradePanel/btnSellItem");
            Expect(s, "出售成功");
            s.Click("MsgBoxPanel/btnOk");
            screen = s.Screen();
            Assert.Contains("txtItemNum: text \"6个\"", screen);
            Assert.Contains("labGoldCount: label \"6000\"", screen);
            // gems and diamonds follow S2C11208 / S2C11209
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "11208", "Gem", "55");
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "11209", "Diamond", "7");
            Expect(s, "labGemCount: label \"55\"");
            Expect(s, "labDiamondCount: label \"7\"");
        }

        /// <summary>A friend (100002) and 5 of item 1001; with safePwd, the player's safe password 1234 told by S2C11315.</summary>
        private static void PrepareGift(GameSession s, bool safePwd)
        {
            Call(s, "/test/set", "device", "friend", "Name", "小明");
            SetItems(s, Me, "{\"1001\":5}", "[{\"Id\":1001,\"Count\":5}]");
            if (safePwd)
            {
                SetSafePwd(s);
            }
            s.Click("btnBag");
            Expect(s, "txtItemNum: text \"5个\"");
            s.Click("ItemDetails/btnGive");
            Expect(s, "txtTradeRate: text \"10%\"");   // C2S11503 -> S2C11503
        }

        private static void SetSafePwd(GameSession s)
        {
            Call(s, "/test/set", "uin", Me.ToString(), "SafePassword", "1234");
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "11315", "Result", "1");
        }

        /// <summary>Types the receiver's id; the name comes with S2C11509.</summary>
        private static void TypeReceiver(GameSession s, string id, string name)
        {
            s.Type("cbGiveUserId", id);
            Expect(s, "txtUserName: text \"" + name + "\"");
        }

        [Fact]
        public void GiveAnItemToAnotherPlayer()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            PrepareGift(s, true);
            Assert.Contains("ItemGivePanel: ctrlPw=0:show", s.Screen());
            TypeReceiver(s, "100002", "小明");
            s.Type("giveNum", "2");
            s.Type("txtPassWord", "1234");
            s.Click("ItemGivePanel/btnGive");
            Assert.Contains("确定将2个狂暴赠送给小明(ID:100002)吗？\\n物品价值：2000(贰仟)\\n手续费：200(贰佰)", s.Screen());
            s.Click("MsgBoxPanel/btnOk");
            Expect(s, "赠送物品成功");
            s.Click("MsgBoxPanel/btnOk");
            Expect(s, "txtItemNum: text \"3个\"");
            Expect(s, "labGoldCount: label \"9800\"");
            // a wrong password: the server's ItemGiftResult text, and the panel opens again
            s.Click("ItemDetails/btnGive");
            TypeReceiver(s, "100002", "小明");
            s.Type("txtPassWord", "9999");
            s.Click("ItemGivePanel/btnGive");
            s.Click("MsgBoxPanel/btnOk");
            Expect(s, "赠送物品失败:安全密码错误");
            Assert.Contains("ItemGivePanel", s.Screen());
            Assert.Equal(2, Count(s.ServerOutput, "<- 11504"));
        }

        [Fact]
        public void GiveChecksRefuseBadInput()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            PrepareGift(s, false);
            // no safe password yet: the panel leads to setting one
            Assert.Contains("ItemGivePanel: ctrlPw=1:setup", s.Screen());
            SetSafePwd(s);
            Expect(s, "ItemGivePanel: ctrlPw=0:show");
            string Refusal()
            {
                s.Click("ItemGivePanel/btnGive");
                string screen = s.Screen();
                s.Click("MsgBoxPanel/btnOk");
                Match m = Regex.Match(screen, "MsgBoxPanel[^\\n]*\\n[^\\n]*\\n\\s*txtTips: text \"([^\"]*)\"");
                return m.Success ? m.Groups[1].Value : screen;
            }
            Assert.Equal("请输入对方的ID", Refusal());
            s.Type("cbGiveUserId", Me.ToString());
            Assert.Equal("不能将狂暴赠送给自己或无效的玩家", Refusal());
            TypeReceiver(s, "100099", "[color=#ff0000]未找到玩家[/color]");
            Assert.Equal("未找到该玩家，请检查ID", Refusal());
            TypeReceiver(s, "100002", "小明");
            s.Type("giveNum", "0");
            Assert.Equal("请输入要赠送的狂暴数量", Refusal());
            s.Type("giveNum", "9");
            Assert.Contains("txtNum: input \"5\"", s.Screen());  // at most what is owned
            s.Type("txtPassWord", "12");
            Assert.Equal("请输入4位安全密码", Refusal());
            Assert.DoesNotContain("<- 11504", s.ServerOutput);
        }

        [Theory]
        [InlineData(ItemGiftResult.Ok, "赠送成功")]
        [InlineData(ItemGiftResult.CurrencyErr, "您的金币不足以支付手续费")]
        [InlineData(ItemGiftResult.ItemCountErr, "您的狂暴数量不足")]
        [InlineData(ItemGiftResult.ItemErr, "赠送物品错误")]
        [InlineData(ItemGiftResult.PwdErr, "安全密码错误")]
        [InlineData(ItemGiftResult.ReceiverErr, "不能将狂暴赠送给自己或无效的玩家")]
        [InlineData(ItemGiftResult.SysErr, "系统错误")]
        [InlineData(ItemGiftResult.VipErr, "VIP等级达到1级才能赠送物品")]
        [InlineData((ItemGiftResult)99, "未知错误")]
        public void GiftResultTexts(ItemGiftResult result, string text)
        {
            ItemVo item = new ItemVo();
            item.SetData(1001, 3);
            S2C11504 msg = new S2C11504 { Result = (int)result };
            Assert.Equal(text, msg.GetErrInfo(msg.Result, item, item.Count));
        }

        [Fact]
        public void GiveAndReceiveRecordsArePaged()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            string Records(int n) => "[" + string.Join(",", Enumerable.Range(0, n).Select(i =>
                "{\"Uin\":100002,\"Name\":\"小明\",\"Date\":202612" + (10 + i) + ",\"ItemId\":1001,\"Count\":" + (i + 1) + ",\"IdTrade\":" + (500 + i) + "}")) + "]";
            Call(s, "/test/set", "uin", Me.ToString(), "GiveRecords", Records(2), "ReceiveRecords", Records(13));
            s.Click("btnBag");
            s.Click("ItemDetails/btnGiveRecord");
            // the give tab first: C2S11506
            Expect(s, "list: list items=2");
            string screen = s.Screen();
            Assert.Contains("txtGiveTime: text \"2026-12-11\"", screen);
            Assert.Contains("txtGiveID: text \"501\"", screen);
            // the receive tab: C2S11507, a page of 10
            s.Click("btnTabGeceive");
            Expect(s, "list: list items=10");
            screen = s.Screen();
            Assert.Contains("ItemGiveRecordPanel: cType=1:Receive", screen);
            Assert.Contains("txtGiveID: text \"509\"", screen);
            Assert.Contains("<- 11506", s.ServerOutput);
            Assert.Equal(1, Count(s.ServerOutput, "<- 11507"));
            // scrolled to the bottom: the next page
            s.Select("ItemGiveRecordPanel/list", 9);
            Expect(s, "list: list items=13");
            Assert.Contains("txtGiveID: text \"512\"", s.Screen());
            Assert.Equal(2, Count(s.ServerOutput, "<- 11507"));
        }

        [Fact]
        public void WarheadRanksBuyAndTrade()
        {
            using GameSession s = GameSession.Start();
            // twelve players hold warheads (the player is the 13th account); the warheads open from rank 1
            for (int i = 0; i < 12; i++)
            {
                Call(s, "/test/set", "device", "w" + i, "Name", "弹头王" + i, "Items", "{\"1003\":" + (100 - i) + "}");
            }
            Call(s, "/test/config", "WarheadOpenRank", "1");
            Login(s);
            // the lobby's top three: C2S11508 (1, 3)
            Expect(s, "DantouRank: ctrlType=2:NO3");
            string screen = s.Screen();
            Assert.Contains("txtUserName: text \"弹头王2\"", screen);
            Assert.DoesNotContain("弹头王3", screen);
            // the full ranking, a page of 10
            s.Click("smallWarheadRenk");
            Expect(s, "listRanks: list items=10");
            Assert.Contains("txtRanking: text \"10\"", s.Screen());
            // scrolled to the bottom: the next page
            s.Select("listRanks", 9);
            Expect(s, "listRanks: list items=12");
            Assert.Contains("txtRanking: text \"12\"", s.Screen());
            Assert.Equal(3, Count(s.ServerOutput, "<- 11508"));   // the lobby's three, then pages 1 and 2
            // buying: the backpack on the warhead and the trade panel in gems
            s.Click("btnBuyWarhead");
            screen = s.Screen();
            Assert.Contains("ItemDetails: ctrlType=1:Warhead", screen);
            Assert.Contains("TradePanel: ctrlType=0:buy ctrlCoinType=2:gem", screen);
            Assert.Contains("txtNum: input \"0\"", screen);   // no gems, none can be bought
            s.Key("Escape");
            Call(s, "/test/set", "uin", "100013", "Gem", "500");
            Call(s, "/test/push", "uin", "100013", "msg", "11208", "Gem", "500");
            Expect(s, "labGemCount: label \"500\"");
            s.Click("ItemDetails/btnBuy");
            s.Type("TradePanel/NumUpDown", "2");
            s.Click("TradePanel/btnBuyItem");
            Expect(s, "txtItemNum: text \"2个\"");
            s.Wait(0.5);
            Assert.Equal(4, Count(s.ServerOutput, "<- 11508"));   // the ranks are asked again after the purchase
            s.Key("Escape");
            s.Key("Escape");
            // the warhead trade panel
            s.Click("btnWarheadInstructions");
            screen = s.Screen();
            Assert.Contains("WarheadTradePanel", screen);
            Assert.Contains("txtItemPrice: text \"10000金币/个\"", screen);
            Assert.Contains("txtCount: text \"2\"", screen);
        }

        [Fact]
        public void WarheadGateFollowsSwitchRankAndVip()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            // rank 1 under 10 and VIP 0 under 1: no warhead button, no warhead in the backpack
            Assert.DoesNotContain("btnWarheadInstructions", s.Screen());
            s.Click("btnBag");
            Assert.Contains("ItemList: list items=3", s.Screen());
            s.Key("Escape");
            // VIP 1 opens it
            Call(s, "/test/set", "uin", Me.ToString(), "Vip", "1");
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "10610", "VipLevel", "1", "PayCount", "0", "VipGiftList", "[]");
            Expect(s, "btnWarheadInstructions");
            s.Click("btnBag");
            Assert.Contains("ItemList: list items=4", s.Screen());
            s.Key("Escape");
            // switch 8 closed shuts it again
            Call(s, "/test/push", "uin", Me.ToString(), "msg", "10012", "SwitchInfo", "[{\"Type\":8,\"Status\":1,\"Channel\":\"\"}]");
            s.Wait(1);
            Assert.DoesNotContain("btnWarheadInstructions", s.Screen());
        }
    }
}
