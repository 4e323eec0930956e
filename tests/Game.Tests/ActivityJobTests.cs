using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Module.Ranking;
using UnityEngine;
using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The activity jobs: daily tasks, online rewards, the landing activity and the rankings.</summary>
    public class ActivityJobTests
    {
        private const string Uin = "100001"; // the first account of a fresh server

        private static GameSession InLobby(string config = null)
        {
            GameSession s = GameSession.Start();
            if (config != null)
            {
                s.ServerGet("/test/config?" + config);
            }
            s.ToLobby();
            return s;
        }

        private static void NotTouchable(GameSession s, string path)
        {
            Assert.EndsWith("(not touchable)", s.Click(path));
        }

        [Fact]
        public void DailyTaskFinishedShowsRedDotAndTipAndClaimPaysTheReward()
        {
            using GameSession s = InLobby();
            Ok(s.Click("RoomListPanel/btnDaily"));
            Assert.True(s.Until("DailyTaskPanel", 5), s.Output);
            string screen = s.Screen();
            Assert.Contains("击落20架侦察机", screen);
            Assert.Contains("progress 0/20", screen);
            NotTouchable(s, "TaskList/[0]/btnGetReward");
            Ok(s.Click("DailyTaskPanel/btnClose"));

            // the server finishes task 1 and says so (S2C10301): red dot on the button, tip at the head
            s.ServerGet("/test/set?uin=" + Uin + "&DailyTasks=" + WebUtility.UrlEncode(
                "[{\"Id\":1,\"State\":1,\"Progress\":[{\"Id\":1,\"Progress\":20}]},{\"Id\":2,\"State\":0,\"Progress\":[{\"Id\":2,\"Progress\":3},{\"Id\":3,\"Progress\":0}]}]"));
            s.ServerGet("/test/push?uin=" + Uin + "&msg=10301&Id=1");
            Assert.True(s.Until("有一个任务完成了", 3), s.Screen());
            Assert.Contains("btnDaily: button \"\" ctrlTips=1:HaveTips", s.Screen());

            Ok(s.Click("RoomListPanel/btnDaily"));
            s.Wait(0.5);
            screen = s.Screen();
            Assert.Contains("DailyTasksPart: ctrlIsReward=1:CanGet", screen); // the finished task sorts first
            Assert.Contains("progress 20/20", screen);
            Assert.Contains("btnDaily: button \"\" ctrlTips=0:NoTips", screen);
            Ok(s.Click("TaskList/[0]/btnGetReward"));
            Assert.True(s.Until("AwardpopPanel", 3), s.Screen());
            screen = s.Screen();
            Assert.Contains("labGoldCount: label \"12000\"", screen);
            Assert.Contains("ctrlIsReward=2:Got", screen);
            Assert.Contains("<- 10303", s.ServerOutput);
        }

        [Fact]
        public void OnlineRewardIsClaimedWhenItsTimeIsUpThenTheNextOneCounts()
        {
            using GameSession s = InLobby("OnlineAwards=" + WebUtility.UrlEncode(
                "[{\"Id\":1,\"Minute\":1,\"AwardCount\":1000},{\"Id\":2,\"Minute\":2,\"AwardCount\":2000}]"));
            Assert.Contains("ctrlCanRecv=1:Wait", s.Screen());
            Ok(s.Click("RoomListPanel/btnOnlineReward"));
            Assert.True(s.Until("OnlinerewardsPanel", 5), s.Output);
            Assert.Contains("cGet=0:Current", s.Screen());
            NotTouchable(s, "OnlinerewardsPanel/btnLingQu");   // too early

            // a minute later (on the server too)
            s.ServerGet("/test/set?uin=" + Uin + "&OnlineAwardAt=1");
            s.Wait(61);
            Assert.Contains("txtTime: text \"可领取\"", s.Screen());
            Ok(s.Click("OnlinerewardsPanel/btnLingQu"));
            Assert.True(s.Until("RewardresultsPanel", 3), s.Screen());
            s.Wait(1.5);
            string screen = s.Screen();
            Assert.Contains("labGoldCount: label \"11000\"", screen);
            Assert.Contains("cGet=1:Got", screen);
            Assert.True(screen.Contains("txtRewardTime: text \"01:5"), screen);     // the next reward's two minutes run
            NotTouchable(s, "OnlinerewardsPanel/btnLingQu");
        }

        [Fact]
        public void LandingActivitySignInOnceAndGiftsByRankWithTheListKeptTwentyMinutes()
        {
            using GameSession s = InLobby();
            Ok(s.Click("RoomListPanel/btnActivity"));
            Assert.True(s.Until("LandingactivitiePanel", 5), s.Output);
            string screen = s.Screen();
            Assert.Contains("Reward01: ctrlGet=1:CanGet", screen);   // day 1 of the server's sign-in days
            Assert.Contains("第8天", screen);
            Ok(s.Click("LogReward/btnReward1"));
            Assert.True(s.Until("RewardresultsPanel", 3), s.Screen());
            Assert.Contains("labGoldCount: label \"11000\"", s.Screen());
            Ok(s.Click("RewardresultsPanel/btnOk"));
            NotTouchable(s, "LogReward/btnReward1");                 // already claimed today

            Ok(s.Click("LandingactivitiePanel/btnGift"));
            Assert.True(s.Until("新手礼包", 3), s.Screen());
            screen = s.Screen();
            Assert.Contains("Reward02: ctrlGetGift=1:NotYet", screen); // 上士礼包 wants rank 3
            Assert.DoesNotContain("少尉礼包", screen);                   // follows 上士礼包
            NotTouchable(s, "LevelRewardList/[1]/btnReward2");
            Ok(s.Click("LevelRewardList/[0]/btnReward2"));
            Assert.True(s.Until("AwardpopPanel", 3), s.Screen());
            Assert.Contains("labGoldCount: label \"16000\"", s.Screen());
            Assert.DoesNotContain("新手礼包", s.Screen());

            // within 20 minutes the gift tab uses the list it has
            Ok(s.Click("LandingactivitiePanel/btnGift"));
            s.Wait(0.5);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.ServerOutput, "<- 10703"));
        }

        /// <summary>The rankings in this process: the program runs to the lobby, then the caller opens the ranking panel.</summary>
        [Collection("Engine")]
        public class Ranking
        {
            [Fact]
            public void RankingListsByTabAndPageHelpAndLadderRewardOnce()
            {
                using InProcessGame game = new InProcessGame();
                GameServer.Server server = game.Server;
                {
                    game.ToLobby();
                    lock (server.Lock)
                    {
                        server.World.ByUin(100001).LastGoldRank = 3;
                    }

                    game.Frames(() => game.Shows("labGoldCount: label \"10000\""), 5);
                    RankingModule.Inst.ShowRankingPanel();
                    game.Frames(() => game.Shows("富豪1\""), 5);
                    string screen = Host.ScreenTree.Print();
                    Assert.Contains("RankingPanel: cTab=0:Gold cSubTab=1:CanGet", screen);
                    Assert.Contains("lstRank: list items=10", screen);
                    Assert.Contains("txtPastRank: text \"我的昨日排名：3\"", screen);
                    Assert.Contains("txtRank: text \"第2-3名\"", screen);

                    game.Click("RankingPanel/btnNext");
                    game.Frames(() => game.Shows("富豪11\""), 5);
                    Assert.DoesNotContain("富豪1\"", Host.ScreenTree.Print());

                    game.Click("RankingPanel/btnMilitaryRank");
                    game.Frames(() => game.Shows("cTab=1:Rank"), 5);
                    Assert.Contains("cSubTab=0:NoRank", Host.ScreenTree.Print());
                    game.Click("RankingPanel/btnGold");
                    game.Frames(() => game.Shows("cTab=0:Gold"), 5);

                    game.Click("RankingPanel/btnHelp");
                    game.Frames(() => game.Shows("RankHelpPanel"), 2);
                    game.Click("RankHelpPanel/helpCom/frameInfo/btnClose");
                    game.Frames(() => !game.Shows("RankHelpPanel"), 2);

                    // yesterday's third place: 50000 gold once, then the countdown to the next day
                    game.Click("RankingPanel/btnReward");
                    game.Frames(() => game.Shows("RewardresultsPanel"), 5);
                    Assert.Contains("labGoldCount: label \"60000\"", Host.ScreenTree.Print());
                    game.Frames(() => game.Shows("cSubTab=2:Wait"), 2);
                    Assert.Contains("后刷新", Host.ScreenTree.Print());
                    lock (server.Lock)
                    {
                        Assert.Equal(60000, server.World.ByUin(100001).Gold);
                    }
                }
            }
        }

        /// <summary>The claim rules the client holds for gifts (GiftMgr.PrepareGetGift before C2S10705).</summary>
        [Collection("Engine")]
        public class ClaimRules
        {
            [Fact]
            public void GiftIsRefusedTooEarlyAndOnceClaimed()
            {
                Data.AppCache.UserCache.Self.Rank = 1;
                GameMgr.payCount = 0;
                GiftMgr gifts = GiftMgr.GetInstance();
                gifts.UpdateGiftList(new[] { 1, 2, 3 });      // the server's list: the gifts not yet claimed
                Assert.True(gifts.PrepareGetGift(1));
                Assert.False(gifts.PrepareGetGift(2));        // too early: wants rank 3
                Assert.False(gifts.PrepareGetGift(3));        // too early: follows gift 2
                gifts.UpdateGiftList(new[] { 2, 3 });
                Assert.False(gifts.PrepareGetGift(1));        // already claimed

                int now = GlobalFunctions.DateTimeToStamp(DateTime.Now);
                var notBegun = new GiftMgr.Gift { data = new GiftData { needrank = 1, begintime = now + 3600, endtime = now + 7200 } };
                var open = new GiftMgr.Gift { data = new GiftData { needrank = 1, begintime = now - 3600, endtime = now + 3600 } };
                var over = new GiftMgr.Gift { data = new GiftData { needrank = 1, begintime = now - 7200, endtime = now - 3600 } };
                gifts.UpdateGiftState(notBegun);
                gifts.UpdateGiftState(open);
                gifts.UpdateGiftState(over);
                Assert.False(notBegun.get);
                Assert.True(open.get);
                Assert.False(over.get);
            }
        }
    }
}
