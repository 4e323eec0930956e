using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The lobby: rooms, grand prix, horn and marquee, notice, kefu, settings and the guide.</summary>
    public class LobbyJobTests
    {
        private const string Kefu = "WebView: https://chat8.live800.com/";

        /// <summary>Logs in from the start button; returns the account's uin.</summary>
        private static int Login(GameSession s)
        {
            s.ToLobby();
            Match m = Regex.Match(s.ServerOutput, @"\[\d+ (\d+)\] -> 10000");
            Assert.True(m.Success, s.ServerOutput);
            return int.Parse(m.Groups[1].Value);
        }

        private static string Get(GameSession s, string path, params (string, object)[] fields)
        {
            return s.ServerGet(path + string.Concat(fields.Select(f => "&" + f.Item1 + "=" + Uri.EscapeDataString(f.Item2.ToString()))));
        }

        /// <summary>Pushes S2C message `msg` to the account and lets the client take it in.</summary>
        private static void Push(GameSession s, int uin, int msg, params (string, object)[] fields)
        {
            Get(s, "/test/push?uin=" + uin + "&msg=" + msg, fields);
            Thread.Sleep(150);
            s.Wait(0.1);
        }

        /// <summary>Whether the screen shows the text (any part of its print) within 2 simulated seconds.</summary>
        private static bool Shows(GameSession s, string text)
        {
            for (int i = 0; i < 20; i++)
            {
                if (s.Screen().Contains(text))
                {
                    return true;
                }
                s.Wait(0.1);
            }
            return false;
        }

        /// <summary>How many times the server received the message, once it has at least `atLeast` of them (2 s at most).</summary>
        private static int Received(GameSession s, int msg, int atLeast = 0)
        {
            Stopwatch sw = Stopwatch.StartNew();
            int n;
            while ((n = Regex.Matches(s.ServerOutput, "<- " + msg + "\\b").Count) < atLeast && sw.ElapsedMilliseconds < 2000)
            {
                Thread.Sleep(20);
            }
            return n;
        }

        [Fact]
        public void J9_RoomsShowOnlineCountsAndARoomLoadsTheBattle()
        {
            using GameSession s = GameSession.Start();
            Get(s, "/test/config?", ("RoomPlayers", "{\"2\":7}"));
            Login(s);
            Assert.True(Received(s, 10111, 1) >= 1);
            Assert.True(s.Until("zx 307 r", 2), s.Output);                      // room 2: displayPeopleMin 300 + 7 online
            s.Click("btnClassics");
            s.Click("Room1");
            Assert.Equal(1, Received(s, 10112, 1));
            s.Wait(3);                                                           // the cut-scene zooms (1 s), then the Battle scene loads
            Assert.Equal(1, Received(s, 10102, 1));                             // BattleModule.OnInit asks for the room's data
            Assert.DoesNotContain("RoomListPanel", s.Screen());

            // the program ends in the battle: its connection drops and the player leaves the room and its count
            s.RestartHost();
            Login(s);
            Assert.True(s.Until("zx 307 r", 2), s.Output);
            s.Click("btnClassics");
            s.Click("Room1");
            Assert.True(s.Until("goldinfo_1goldNum", 20), s.Output);            // seat 1 again
        }

        [Fact]
        public void RoomEntryLimits_RankOrVip_Gold_AndTheThreeSecondRepeat()
        {
            using GameSession s = GameSession.Start();
            int uin = Login(s);
            s.Click("btnClassics");
            s.Click("Room3");                                                    // room 4: rank 少尉 or VIP 3
            s.Wait(0.2);
            string screen = s.Screen();
            Assert.Contains("进入该海域需要军衔达到少尉或VIP等级达到3", screen);
            Assert.Contains("btnOk: button \"前往充值\"", screen);
            Assert.Contains("btnCancel: button \"查看军衔\"", screen);
            s.Click("MsgBoxPanel/btnClose");
            s.Click("Room1");                                                    // within 3 s of the last try: nothing is sent
            Push(s, uin, 11207, ("Gold", 50));
            s.Wait(3.1);
            s.Click("Room1");                                                    // room 2 needs 100 gold
            s.Wait(0.2);
            Assert.Contains("您的金币不足100", s.Screen());
            Assert.Equal(0, Received(s, 10112));
            s.Click("MsgBoxPanel/btnOk");
            Push(s, uin, 11207, ("Gold", 10000));
            s.Wait(3.1);
            s.Click("btnQuickEnter");                                            // quick start: the room for 10000 gold
            Assert.Equal(1, Received(s, 10112, 1));
        }

        [Fact]
        public void J10_GrandPrixInfoRankingsChampionsAndTheDiamondCheck()
        {
            using GameSession s = GameSession.Start();
            int uin = Login(s);
            Assert.True(Shows(s, "txtDjsTime: text \"10:00~22:00\""), s.Output); // S2C11613 with the login pushes
            s.Click("btnDjs");
            Assert.True(s.Until("高手10", 2), s.Output);
            string screen = s.Screen();
            Assert.Contains("txtTime: text \"01.01-01.07\"", screen);           // S2C11609 dates, S2C11611 week champion
            Assert.Contains("txtCount: text \"×10\"", screen);                  // S2C11610 day rewards
            Assert.Contains("btnApply: button \"免费挑战\"", screen);
            Assert.Equal(1, Received(s, 11601, 1));
            s.Select("listPrixRanking", 9);                                      // scrolled to the bottom: the next page
            Assert.True(s.Until("高手20", 2), s.Output);
            s.Select("listPrixRanking", 19);
            Assert.True(s.Until("高手25", 2), s.Output);
            Assert.Equal(3, Received(s, 11601, 3));
            Assert.True(Received(s, 11608, 3) >= 3);
            s.Click("btnSubTabToday");
            Assert.Equal(1, Received(s, 11600, 1));
            Assert.Equal(1, Received(s, 11607, 1));
            s.Click("btnTabHeroRanking");
            s.Wait(0.2);
            Assert.Contains("冠军乙", s.Screen());                                // S2C11612 week champions

            // the day's free sign-up is used and no bullets are left: 5 diamonds, asked first
            Get(s, "/test/set?uin=" + uin, ("DjsFreeUsed", 1), ("Diamond", 3));
            Push(s, uin, 11209, ("Diamond", 3));
            s.Click("btnTabGrandPrix");                                          // the base info again
            Assert.True(Shows(s, "btnApply: button \"开始挑战\""), s.Output);
            s.Click("btnApply");
            Assert.True(s.Until("您的钻石数量不足！", 2), s.Output);
            s.Click("MsgBoxPanel/btnOk");
            Get(s, "/test/set?uin=" + uin, ("Diamond", 10));
            Push(s, uin, 11209, ("Diamond", 10));
            s.Wait(0.2);
            s.Click("btnApply");
            Assert.True(s.Until("是否花费5钻石购买子弹继续比赛？", 2), s.Output);
            s.Click("MsgBoxPanel/btnOk");
            Assert.Equal(1, Received(s, 10112, 1));                              // room 1
            s.Wait(3);
            Assert.Equal(1, Received(s, 10102, 1));
        }

        [Fact]
        public void J11_HornSendsAfterTheSensitiveWordConfirmation()
        {
            using GameSession s = GameSession.Start();
            int uin = Login(s);
            Get(s, "/test/set?uin=" + uin, ("Horn", 2));
            Push(s, uin, 11213, ("Horn", 2));
            s.Click("btnEnterHorn");
            s.Wait(0.2);
            s.Type("txtHornInput", "  大家好，敏感话题  ");
            s.Click("btnSendHorn");
            Assert.True(s.Until("您发送的内容含有敏感词，是否仍要发送？", 2), s.Output);
            s.Click("MsgBoxPanel/btnOk");                                        // resent with BStillSend 1
            Assert.True(s.Until("使用喇叭成功", 2), s.Output);
            Assert.True(Shows(s, "txtLabaInfo: text \"大家好，敏感话题\""), s.Output); // the server's S2C11003 to everyone
            Assert.DoesNotContain("HornInputTextPanel", s.Screen());
            Assert.Equal(2, Received(s, 11510, 2));
        }

        [Fact]
        public void HornInputChecksAndResultCodes()
        {
            using GameSession s = GameSession.Start();
            int uin = Login(s);
            s.Click("btnEnterHorn");
            s.Wait(0.2);
            s.Type("txtHornInput", "你好");
            s.Click("btnSendHorn");                                              // no horn: buy one?
            Assert.True(s.Until("您的喇叭数量不足，是否前往购买？", 2), s.Output);
            s.Click("MsgBoxPanel/btnCancel");
            Push(s, uin, 11213, ("Horn", 1));       // the client believes it has one; the server has none
            s.Wait(0.2);
            s.Type("txtHornInput", "   ");
            s.Click("btnSendHorn");
            Assert.True(s.Until("喇叭内容不能为空", 2), s.Output);
            s.Click("MsgBoxPanel/btnOk");
            s.Type("txtHornInput", new string('长', 51));
            s.Click("btnSendHorn");
            Assert.True(s.Until("喇叭内容不能超过50个字符", 2), s.Output);
            Assert.Equal(0, Received(s, 11510));

            // the server's answers (S2C11510.Result) and their texts
            s.Type("txtHornInput", "违禁的话");
            Send(s, "/test/set?uin=" + uin + "&HornMuted=true", "您已被禁言，暂时无法发送喇叭");                 // 1
            Send(s, "/test/set?uin=" + uin + "&HornMuted=false", "您的喇叭数量不足，是否前往购买？");             // 3
            Send(s, "/test/set?uin=" + uin + "&Horn=5", "喇叭内容不合法，请修改后再发送");                        // 4
            Send(s, "/test/config?HornBusy=true&IllegalWords=[]", "系统繁忙，喇叭发送失败");                      // 6
            s.ServerGet("/test/config?HornBusy=false&HornInterval=60");
            Push(s, uin, 11213, ("Horn", 5));
            s.Wait(0.2);
            s.Click("btnSendHorn");
            Assert.True(s.Until("使用喇叭成功", 2), s.Output);
            s.Click("btnEnterHorn");
            s.Wait(0.2);
            s.Type("txtHornInput", "再来一条");
            Send(s, "/test/config?HornInterval=60", "操作太频繁，请稍后再试");                                   // 2
        }

        private static void Send(GameSession s, string setup, string text)
        {
            s.ServerGet(setup);
            s.Click("btnSendHorn");
            Assert.True(s.Until(text, 2), text + "\n" + s.Output);
            s.Click("MsgBoxPanel/btnCancel");
        }

        [Fact]
        public void J12_HornAndMarqueeFromTheServer()
        {
            using GameSession s = GameSession.Start();
            int uin = Login(s);
            Push(s, uin, 11003, ("Nick", "路人甲"), ("Content", "有人组队吗"));
            Assert.True(Shows(s, "txtLabaInfo: text \"有人组队吗\""), s.Output);
            Assert.Contains("txtUserName: text \"路人甲:\"", s.Screen());
            // marquee id 1: "恭喜玩家{0}在{1}击落{2}，获得{3}金币！"
            Push(s, uin, 11002, ("Id", 1),
                ("Params", "[{\"Value\":\"张三\"},{\"Value\":\"深渊海域\"},{\"Value\":\"巨型章鱼\"},{\"Value\":\"5000\"}]"));
            Assert.True(s.Until("恭喜玩家张三在深渊海域击落巨型章鱼，获得5000金币！", 60), s.Output);
        }

        [Fact]
        public void J13_J14_NoticeAndKefuFromTheMaintenanceBoxTheLoginAndTheLobby()
        {
            using GameSession s = GameSession.Start();
            s.ServerGet("/test/config?Status=" + Uri.EscapeDataString("维护中"));
            Assert.True(s.Until("服务器正在维护中...", 30), s.Output);
            s.Click("MsgBoxPanel/btnCancel");                                    // 联系客服
            Assert.Equal(1, Count(s.Output, Kefu));
            Assert.True(s.Until("btnStartPlay", 5), s.Output);                   // the box lets the player log in anyway
            s.Click("LoginPanel/btnNotice");
            Assert.True(s.Until("欢迎来到游戏！", 5), s.Output);                  // notice.aspx
            s.Click("NoticePanel/frameInfo/btnClose");
            s.Click("LoginPanel/btnKefu");
            Assert.Equal(2, Count(s.Output, Kefu));
            Login(s);
            Get(s, "/test/config?", ("Notices", "[{\"title\":\"停服公告\",\"content\":\"今晚维护\",\"time\":0,\"level\":1}]"));
            s.Click("IconMenu/btnNotice");
            Assert.True(s.Until("今晚维护", 5), s.Output);
            s.Click("NoticePanel/frameInfo/btnClose");
            s.Click("IconMenu/btnCustomerService");
            Assert.Equal(3, Count(s.Output, Kefu));
        }

        [Fact]
        public void J13_NoticeOpensEmptyWhenTheHttpCallFails()
        {
            using GameSession s = GameSession.Start(withServer: false);
            Assert.True(s.Until("btnStartPlay", 30), s.Output);
            s.Click("LoginPanel/btnNotice");
            Assert.True(s.Until("NoticePanel", 5), s.Output);
            Assert.Contains("list: list items=0", s.Screen());
        }

        [Fact]
        public void J15_SettingsSlidersSetTheVolumesAndQuitLogsOut()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            s.Click("IconMenu/btnSet");
            s.Wait(0.2);
            string screen = s.Screen();
            Assert.Contains("barEffect: slider 0.5", screen);                    // AudioMgr's volumes (PlayerPrefs, 0.5 by default)
            Assert.Contains("barVolume: slider 0.5", screen);
            // a click on the bar sets the value where it touches: the bars (200 wide) lie at x 540, y 360 (music) and 300 (sound);
            // the mouse is in screen pixels, y up from the bottom of the 720-high screen
            s.Send("mouse 580 350 down");                                        // music bar at 40/200
            s.Send("mouse 580 350 up");
            s.Send("mouse 700 410 down");                                        // sound bar at 160/200
            s.Send("mouse 700 410 up");
            screen = s.Screen();
            Assert.Contains("barVolume: slider 0.2", screen);
            Assert.Contains("barEffect: slider 0.8", screen);
            s.Click("SetPanel/frameInfo/btnClose");
            s.Click("IconMenu/btnSet");                                          // reopened: the values come back from AudioMgr
            s.Wait(0.2);
            screen = s.Screen();
            Assert.Contains("barVolume: slider 0.2", screen);
            Assert.Contains("barEffect: slider 0.8", screen);
            s.Click("SetPanel/btnQuit");
            Assert.True(s.Until("btnStartPlay", 10), s.Output);
            Assert.Contains("closed", s.ServerOutput);
        }

        [Fact]
        public void J34_GuideArrowsFollowTheStepsAndEachStepIsSent()
        {
            using GameSession s = GameSession.Start();
            Login(s);
            string screen = s.Screen();
            Assert.Matches(@"btnClassics: clickable\n\s+guide:", screen);        // step 0: the arrow on the classic mode
            Assert.DoesNotMatch(@"Room1: button """"\n\s+txtOnlineCount: text ""[^""]*""\n\s+guide:", screen);
            s.Click("btnClassics");
            Assert.Equal(1, Received(s, 11210, 1));                              // step 1 finished
            screen = s.Screen();
            Assert.Matches(@"Room1: button """"\n\s+txtOnlineCount: text ""[^""]*""\n\s+guide:", screen);
            Assert.DoesNotMatch(@"btnClassics: clickable\n\s+guide:", screen);
            s.Click("Room1");
            Assert.Equal(2, Received(s, 11210, 2));                              // step 2 finished on entering a room
        }
    }
}
