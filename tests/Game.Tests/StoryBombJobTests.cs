using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The offline modes: the story after a first login and the bomb mode.</summary>
    public class StoryBombJobTests
    {
        private const int Uin = 100001; // the first account of a fresh server

        private static void Login(GameSession s)
        {
            Assert.True(s.Until("btnStartPlay", 30), s.Output);
            s.Click("LoginPanel/btnStartPlay");
        }

        /// <summary>The number a label of the screen shows.</summary>
        private static int Number(GameSession s, string label)
        {
            return int.Parse(System.Text.RegularExpressions.Regex.Match(s.Screen(), label + ": label \"(\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void TheStoryPlaysFromTheFirstLoginToItsEndAndTheLobby()
        {
            using GameSession s = GameSession.Start();
            s.ServerGet("/test/config?NewUserStory=1");
            Login(s);
            // S2C10006 StoryIn 1 -> room 1 -> S2C10100: the Battle scene with the story's first aside
            Assert.True(s.Until("1942年", 30), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.Contains("-> 10100", s.ServerOutput);
            s.Click("aside(Clone)/back");
            Assert.True(s.Until("长官，雷达发现敌机！", 2), s.Output);
            s.Click("guide_1(Clone)/duihuakuang/back");
            Assert.True(s.Until("全体注意，准备迎战！", 2), s.Output);
            s.Click("guide_1(Clone)/duihuakuang/back");
            Assert.True(s.Until("bubble(Clone)", 5), s.Output);
            Assert.Contains("goldinfo_1goldNum: label", s.Screen()); // the offline seat 1's gold box
            s.Click("bubble(Clone)/back");
            // the hazard warning, then the unlocked hero
            Assert.True(s.Until("WARNING", 5), s.Output);
            Assert.True(s.Until("huangseanniu", 10), s.Output);
            s.Click("jiesuo(Clone)/renwumubiaokuang/huangseanniu");
            // the flagship's stage runs out, the gold goes to the server, the story is done and the lobby opens
            Assert.True(s.Until("RoomListPanel", 90), s.Output);
            string server = s.ServerOutput;
            Assert.True(server.IndexOf("<- 10104") < server.IndexOf("<- 10304"), server);
            Assert.DoesNotContain("aside(Clone)", s.Screen());
            Assert.DoesNotContain("KeyNotFoundException", s.Output);
            Assert.DoesNotContain("特效资源丢失：Prefabs/Particle/chuanpao", s.Output);
            Assert.DoesNotContain("特效资源丢失：Prefabs/Particle/FeiJiBaoZa02", s.Output);
            // the story's winnings, reported with C2S10104, stay
            int gold = Number(s, "labGoldCount");
            Assert.True(gold > 10000, gold.ToString());
        }

        [Fact]
        public void TheBombModeStartsFromARoomEntryABulletKillsABuildingAndQuitsToTheLobby()
        {
            // a normal visit to room 2 first: the bomb mode keeps that room (room 1 would need grand-prix bullets)
            using GameSession s = BattleJobTests.InBattle();
            s.Click("miniMenu/btnQuit");
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
            s.ServerGet("/test/set?uin=" + Uin + "&BombIn=1&Gem=7");
            s.Click("RoomListPanel/Room1"); // room 2
            // C2S10112 -> S2C10101: the Battle scene with the story HUD and BombMgr's city
            Assert.True(s.Until("battle_story", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.Contains("-> 10101", s.ServerOutput);
            // the city's first building (油库 5 or 炮楼 10 gold a cost) comes by at (-6,0,10): fire at it until it falls
            s.Send("mouse 515 440 down");
            s.Wait(1.5);
            s.Send("mouse 515 440 up");
            int shots = Count(s.Output, "开炮消耗");
            Assert.Contains(Number(s, "goldinfo_1goldNum") - (10000 - shots * 10), new[] { 50, 100 });
            s.Click("miniMenu/btnShow");
            s.Click("miniMenu/btnQuit");
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
            Assert.Contains("labGemCount: label \"7\"", s.Screen());
        }
    }
}
