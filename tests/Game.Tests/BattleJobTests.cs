using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The battle: entering room 2 ("Room1" in the lobby), shooting and hitting, the gold rules of
    /// Battle.Attack, the cannon multiplier and leaving. The Battle scene's cameras look down on (0,0,5); a world point
    /// (x,0,z) is on the screen at (640 + 20.8x, 360 + 20.8(z - 5)).</summary>
    public class BattleJobTests
    {
        internal const int Uin = 100001; // the first account of a fresh server

        /// <summary>A player in room 2's battle; the server first takes the given /test/config and /test/set values.</summary>
        internal static GameSession InBattle(string config = null, string account = null)
        {
            GameSession s = GameSession.Start();
            if (config != null)
            {
                s.ServerGet("/test/config?" + config);
            }
            s.ToLobby();
            if (account != null)
            {
                s.ServerGet("/test/set?uin=" + Uin + "&" + account);
            }
            Ok(s.Click("RoomListPanel/Room1"));
            Assert.True(s.Until("BattleHudPanel", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            return s;
        }

        /// <summary>Pushes an S2C message (its JSON) to the player through the server's /test/push.</summary>
        internal static void Push(GameSession s, int msg, string json)
        {
            using var http = new HttpClient();
            var body = new StringContent(json, Encoding.UTF8, "application/json");
            string url = "http://127.0.0.1:" + (s.Port + 1) + "/test/push?uin=" + Uin + "&msg=" + msg;
            Assert.Equal("sent 1", http.PostAsync(url, body).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }


        [Fact]
        public void EnteringSetsUpTheBattleAndAKillPaysTheMonstersGold()
        {
            // slow monsters: the first one (a 侦察机, rate 2, 10 hp) waits at the start of way 1, (-20,0,10)
            using GameSession s = InBattle("MonsterSpeed=0.3");
            string screen = s.Screen();
            Assert.Contains("当前房间：新手海域", screen);
            Assert.Contains("玩家100001", screen);
            Assert.Contains("goldinfo_1goldNum: label \"10000\"", screen);
            Assert.Contains("-> 10215", s.ServerOutput); // the monsters enter

            // aim at it and fire: the bullet (power 10, cost 10) meets its collider and kills it
            Ok(s.Send("mouse 224 464 down"));
            Assert.True(s.Until("+20", 2), s.Output + "\n--- server\n" + s.ServerOutput);
            Ok(s.Send("mouse 224 464 up"));
            string server = s.ServerOutput;
            Assert.Contains("<- 10200", server);
            Assert.Contains("<- 10204", server);
            Assert.Contains("-> 10219", server);
            // the server's gold arrives: what the shots cost, plus 20
            s.Wait(0.5);
            int shots = Count(s.ServerOutput, "<- 10200");
            Assert.Contains("goldinfo_1goldNum: label \"" + (10000 - shots * 10 + 20) + "\"", s.Screen());
        }

        [Fact]
        public void TooLittleGoldDropsTheCannonLevelThenShowsTheGoldShortageBox()
        {
            using GameSession s = InBattle(account: "Gold=15");
            Ok(s.Click("jia"));
            Assert.True(s.Until("Label: label \"20\"", 2), s.Screen());
            // 15 gold can't pay a 20-gold bullet: the cannon drops to the level that it can pay (10), and fires
            Ok(s.Send("mouse 640 500 down"));
            Assert.True(s.Until("Label: label \"10\"", 2), s.Screen());
            // 5 gold left pays no bullet at all: the gold-shortage box
            Assert.True(s.Until("金币不足，请充值", 2), s.Screen());
            Ok(s.Send("mouse 640 500 up"));
            Assert.Contains("goldinfo_1goldNum: label \"5\"", s.Screen());
        }

        [Fact]
        public void PlusAndMinusCycleTheCannonThroughTheRoomsLevels()
        {
            using GameSession s = InBattle();
            Ok(s.Click("jia"));
            Assert.True(s.Until("Label: label \"20\"", 2), s.Screen());
            Ok(s.Click("jia"));
            Assert.True(s.Until("Label: label \"30\"", 2), s.Screen());
            Ok(s.Click("jia")); // past the room's top level (3) back to its first
            Assert.True(s.Until("Label: label \"10\"", 2), s.Screen());
            Ok(s.Click("jian"));
            Assert.True(s.Until("Label: label \"30\"", 2), s.Screen());
            Assert.Contains("<- 10201", s.ServerOutput);
        }

        [Fact]
        public void AutoFireShootsWithoutTheMouseUntilItIsTurnedOff()
        {
            using GameSession s = InBattle();
            Ok(s.Click("BattleHudPanel/autoFire"));
            Assert.Contains("autoFire: button \"\" Button=0:on", s.Screen());
            s.Wait(1);
            int shots = Count(s.ServerOutput, "<- 10200");
            Assert.True(shots >= 2, s.ServerOutput);
            Ok(s.Click("BattleHudPanel/autoFire"));
            Assert.Contains("Button=1:off", s.Screen());
            s.Wait(1); // a shot already on its way still reaches the server
            shots = Count(s.ServerOutput, "<- 10200");
            s.Wait(1);
            Assert.Equal(shots, Count(s.ServerOutput, "<- 10200"));
        }

        [Fact]
        public void ASkillWithNoneLeftIsBoughtThenUsedOnceUntilItsCoolDownEnds()
        {
            using GameSession s = InBattle();
            Ok(s.Click("skill1"));
            Assert.True(s.Until("狂暴已经耗尽，是否使用金币购买", 2), s.Screen());
            Ok(s.Click("MsgBoxPanel/btnOk"));
            Assert.True(s.Until("num: label \"1\"", 3), s.Screen()); // C2S11501 bought one (2000 gold)
            Assert.True(s.Until("goldinfo_1goldNum: label \"8000\"", 2), s.Screen());
            Ok(s.Click("skill1"));
            s.Wait(0.5);
            Assert.DoesNotContain("num: label", s.Screen()); // used: none left, its price shows again
            Assert.Equal(1, Count(s.ServerOutput, "<- 10211"));
            Ok(s.Click("skill1")); // in its cool-down: nothing is used or bought
            s.Wait(0.5);
            Assert.Equal(1, Count(s.ServerOutput, "<- 10211"));
            Assert.DoesNotContain("MsgBoxPanel", s.Screen());
        }

        [Fact]
        public void TheBuyBoxClosedWithoutAButtonBuysNothing()
        {
            using GameSession s = InBattle();
            Ok(s.Click("skill1"));
            Assert.True(s.Until("MsgBoxPanel", 2), s.Screen());
            Assert.Contains("MsgBoxPanel: ctrlBtnType=3:OkCancel CtrlNextShowCb=0:Show", s.Screen());
            Ok(s.Key("Escape")); // an OK/cancel box closed so answers Cancel
            s.Wait(0.5);
            Assert.DoesNotContain("MsgBoxPanel", s.Screen());
            Assert.Equal(0, Count(s.ServerOutput, "<- 11501"));
        }

        [Fact]
        public void TheLockOnSkillHoldsThePressedMonsterInItsSight()
        {
            using GameSession s = InBattle("MonsterSpeed=0.3");
            Ok(s.Click("skill2"));
            Assert.True(s.Until("锁定已经耗尽", 2), s.Screen());
            Ok(s.Click("MsgBoxPanel/btnOk"));
            Assert.True(s.Until("num: label \"1\"", 3), s.Screen());
            Ok(s.Click("skill2"));
            s.Wait(0.5);
            // pressed on the 侦察机 at (-20,0,10): it is locked (C2S10231) and the sight's line follows it
            Ok(s.Send("mouse 224 464 down"));
            s.Wait(0.5);
            Ok(s.Send("mouse 224 464 up"));
            Assert.Contains("<- 10231", s.ServerOutput);
            Assert.DoesNotContain("NullReferenceException", s.Output);
        }

        [Fact]
        public void AnEmotionGoesThroughTheServerAndShowsItsBubble()
        {
            using GameSession s = InBattle();
            Ok(s.Click("self/hero"));
            Ok(s.Click("expression/hecai"));
            Assert.True(s.Until("Label: label \"你好！\"", 1), s.Screen());
            Assert.Contains("<- 10103", s.ServerOutput);
            Assert.Contains("-> 10103", s.ServerOutput);
            s.Wait(3.5);
            Assert.DoesNotContain("你好！", s.Screen());
        }

        [Fact]
        public void EnoughMedalsOpenTheRankUpPopup()
        {
            using GameSession s = InBattle();
            Push(s, 10107, "{\"Uin\":" + Uin + ",\"Medal\":150}");
            Assert.True(s.Until("UpgradePanel", 2), s.Screen());
            string screen = s.Screen();
            Assert.Contains("txtFrom: text \"列兵\"", screen);
            Assert.Contains("txtTo: text \"下士\"", screen);
        }

        [Fact]
        public void OtherPlayersTakeTheirSeatsShootAndLeave()
        {
            using GameSession s = InBattle();
            Push(s, 10108, "{\"UserData\":[{\"Uin\":200001,\"Name\":\"路人甲\",\"PosId\":2,\"FaceId\":1,\"UserGold\":5000,\"Rank\":1,\"HeroId\":101,\"Buffs\":[]}]}");
            Assert.True(s.Until("txtUserName2: label \"路人甲\"", 2), s.Screen());
            Assert.Contains("goldinfo_2goldNum: label \"5000\"", s.Screen());
            Push(s, 10200, "{\"Uin\":200001,\"X\":0,\"Z\":10}");
            Push(s, 10104, "{\"Uin\":200001,\"UserGold\":4990}");
            Assert.True(s.Until("goldinfo_2goldNum: label \"4990\"", 2), s.Screen());
            Push(s, 10109, "{\"Uin\":200001}");
            s.Wait(0.5);
            Assert.DoesNotContain("路人甲", s.Screen());
            Assert.DoesNotContain("找不到英雄", s.Output);
        }

        [Fact]
        public void TheGrandPrixCountsItsBulletsDownEndsAndSellsMore()
        {
            GameSession s = GameSession.Start();
            using (s)
            {
                s.ServerGet("/test/config?MonsterSpeed=0.3");
                s.ToLobby();
                s.ServerGet("/test/set?uin=" + Uin + "&DjsBullets=2&DjsFreeUsed=1&Diamond=10&DjsDayScore=5");
                Push(s, 11209, "{\"Diamond\":10}");
                Ok(s.Click("RoomListPanel/btnDjs"));
                Assert.True(s.Until("GrandPrixPanel", 5), s.Screen());
                s.Wait(2);
                Ok(s.Click("GrandPrixPanel/btnApply"));
                Assert.True(s.Until("BattleHudPanel", 20), s.Output);
                Assert.Contains("ctrlMode=1:djs", s.Screen());
                Assert.Contains("txtBulletCount: text \"2\"", s.Screen());
                Assert.Contains("ctrlRank=1:king", s.Screen()); // first of the day
                // both bullets hit the 战斗机 (30 hp) waiting at (20,0,5): none left, none flying -> the round ends
                Ok(s.Send("mouse 1056 360 down"));
                s.Wait(0.4);
                Ok(s.Send("mouse 1056 360 up"));
                Assert.True(s.Until("DjsOverPanel", 5), s.Output + "\n--- server\n" + s.ServerOutput);
                Assert.Contains("txtBulletCount: text \"0\"", s.Screen());
                Assert.Contains("<- 11614", s.ServerOutput);
                // continue: 5 diamonds buy the next 1000 bullets
                Ok(s.Click("InfoUi/btnContinue"));
                Assert.True(s.Until("MsgBoxPanel", 2), s.Screen());
                Ok(s.Click("MsgBoxPanel/btnOk"));
                Assert.True(s.Until("txtBulletCount: text \"1000\"", 3), s.Screen());
                Assert.Contains("<- 11604", s.ServerOutput);
                Ok(s.Click("miniMenu/btnQuit"));
                Assert.True(s.Until("labDiamondCount: label \"5\"", 20), s.Screen());
            }
        }

        [Fact]
        public void AVipWeaponNeedsItsVipLevelElseTheVipPanelOpens()
        {
            using GameSession s = InBattle();
            Ok(s.Click("goldinfo_1/touxiang/1"));
            Assert.True(s.Until("SwitchVipWeaponPanel", 2), s.Screen());
            string screen = s.Screen();
            Assert.Contains("ctrlType=2:NO3", screen);      // the one in use
            Assert.Contains("VIP1激活", screen);
            Ok(s.Click("SwitchVipWeaponPanel/list/[1]/btn")); // 雷霆战机 needs VIP 1; the player has none
            Assert.True(s.Until("VIPPanel", 2), s.Screen());
            Assert.DoesNotContain("SwitchVipWeaponPanel", s.Screen());
        }

        [Fact]
        public void WithTheVipLevelTheSwitchChangesTheCannon()
        {
            using GameSession s = GameSession.Start();
            s.ToLobby();
            s.ServerGet("/test/set?uin=" + Uin + "&Vip=1");
            Push(s, 10610, "{\"VipLevel\":1,\"PayCount\":0,\"VipGiftList\":[]}"); // VIP 1, heard in the lobby
            s.Wait(0.2);
            Ok(s.Click("RoomListPanel/Room1"));
            Assert.True(s.Until("BattleHudPanel", 20), s.Output);
            Ok(s.Click("goldinfo_1/touxiang/1"));
            Assert.True(s.Until("SwitchVipWeaponPanel", 2), s.Screen());
            Assert.Contains("ctrlType=1:NO2", s.Screen());          // 雷霆战机 (VIP 1) may be taken
            Ok(s.Click("SwitchVipWeaponPanel/list/[1]/btn"));
            // C2S10201 with hero 201 (雷霆战机, level 1); the answer turns the cannon and the list marks it in use
            s.Wait(0.5);
            string screen = s.Screen();                              // 基础战机 free again, 雷霆战机 in use
            Assert.True(screen.IndexOf("ctrlType=1:NO2") < screen.IndexOf("ctrlType=2:NO3"), screen);
            Assert.Equal(2, Count(s.ServerOutput, "<- 10201"));     // the login's and the switch's
            Assert.Contains("current hero id: 201", s.Output);
        }

        [Fact]
        public void TheHudsShortcutsOpenTheShopTheGemMallTheDailyTasksTheSettingsAndTheCustomerService()
        {
            using GameSession s = InBattle();
            Ok(s.Click("BattleHudPanel/autoFire"));
            Ok(s.Click("BattleHudPanel/btnMall"));
            Assert.True(s.Until("BuyPanel", 2), s.Screen());
            Assert.Contains("autoFire: button \"\" Button=1:off", s.Screen()); // a shop turns auto-fire off
            Ok(s.Click("BuyPanel/userInfo/btnBack"));
            Ok(s.Click("BattleHudPanel/btnExchangeMall"));
            Assert.True(s.Until("GemMallPanel", 2), s.Screen());
            Assert.Contains("<- 11300", s.ServerOutput);
            Ok(s.Click("GemMallPanel/banner/btnBack"));
            Ok(s.Click("BattleHudPanel/btnDailyTask"));
            Assert.True(s.Until("DailyTaskPanel", 2), s.Screen());
            Assert.Contains("<- 10300", s.ServerOutput);
            Ok(s.Click("miniMenu/btnSet"));
            Assert.True(s.Until("SetPanel", 2), s.Screen());
            Ok(s.Click("miniMenu/btnService"));
            Assert.Contains("WebView: " + Module.Common.CommonModule.WebApiKefu, s.Output);
        }

        [Fact]
        public void TheShareRewardAndAServerPromptReachTheScreen()
        {
            using GameSession s = InBattle();
            Push(s, 11000, "{\"UserGold\":12345,\"UserGem\":3,\"UserRank\":1,\"Items\":[]}");
            Assert.True(s.Until("goldinfo_1goldNum: label \"12345\"", 2), s.Screen());
            Push(s, 11100, "{\"Id\":0,\"Type\":0,\"Content\":\"服务器将于十分钟后维护\",\"InsId\":null}");
            Assert.True(s.Until("服务器将于十分钟后维护", 2), s.Screen());
            // a second prompt while the first is up takes its place
            Push(s, 11100, "{\"Id\":0,\"Type\":0,\"Content\":\"维护已推迟\",\"InsId\":null}");
            Assert.True(s.Until("txtTips: text \"维护已推迟\"", 2), s.Screen());
        }

        [Fact]
        public void TheQuitButtonAndEscapesBoxLeaveForTheLobby()
        {
            using GameSession s = InBattle();
            Ok(s.Click("miniMenu/btnQuit"));
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
            Assert.Contains("<- 10110", s.ServerOutput);

            Ok(s.Click("RoomListPanel/Room1"));
            Assert.True(s.Until("BattleHudPanel", 20), s.Output);
            Ok(s.Key("Escape"));
            Assert.True(s.Until("是否退出房间", 2), s.Screen());
            Ok(s.Click("PopupTips/btnOk"));
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
        }
    }
}
