using Xunit;
using static Game.Tests.BattleJobTests;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The battle's NGUI windows: unlocking a cannon in Relievelocked_UI (opened by the server's
    /// prompt 11, whose OK asks C2S10601) and the monster encyclopedia BaikeList_UI (the HUD's btnBaike).</summary>
    public class BattleCannonJobTests
    {
        [Fact]
        public void ACannonUnlocksForItsGoldAndTooLittleGoldIsRefused()
        {
            // 黄金战机 (data_hero2 id 4) unlocks for 5000 gold; the player has 3000
            using GameSession s = InBattle(account: "Gold=3000");
            Push(s, 11100, "{\"Id\":11,\"Type\":1,\"Content\":\"可以解锁新武器了\",\"InsId\":null}");
            Assert.True(s.Until("可以解锁新武器了", 2), s.Screen());
            Ok(s.Click("PopupTips/btnOk"));
            Assert.True(s.Until("relievelocked(Clone)", 2), s.Output);
            s.Wait(0.2);
            Assert.Contains("-> 10601", s.ServerOutput);
            Assert.Contains("Label: label \"基础战机\"", s.Screen()); // the cannon in use

            Ok(s.Click("list_003")); // the locked ones follow the owned one, by level and price
            Assert.True(s.Until("花费[FF3030]5000[-]金币解锁", 1), s.Screen());
            Ok(s.Click("lockedlist_000/dadiban/update_btn"));
            Ok(s.Click("promptdetermine_btn"));
            Assert.True(s.Until("长官还差[EEAD0E]2000[-]金币，去充值？", 1), s.Screen());
            Assert.DoesNotContain("<- 10602", s.ServerOutput);
            Ok(s.Click("tishi/back"));

            s.ServerGet("/test/set?uin=" + Uin + "&Gold=8000");
            Push(s, 10104, "{\"Uin\":" + Uin + ",\"UserGold\":8000}");
            Assert.True(s.Until("game_num: label \"8000\"", 1), s.Screen());
            Ok(s.Click("promptdetermine_btn"));
            Assert.True(s.Until("武器解锁成功！", 2), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.Contains("<- 10602", s.ServerOutput);
            s.Wait(0.3);
            string screen = s.Screen();
            Assert.Contains("game_num: label \"3000\"", screen);            // the window's gold
            Assert.Contains("goldinfo_1goldNum: label \"3000\"", screen);   // the HUD's
            Assert.Contains("Label: label \"黄金战机\"", screen);            // the cannon in use now
            Assert.Contains("Label: label \"黄金战机 3倍炮\"", screen);       // its levels, all unlocked
        }

        [Fact]
        public void TheHudsEncyclopediaShowsTheMonstersByKind()
        {
            using GameSession s = InBattle();
            Ok(s.Click("miniMenu/btnBaike"));
            Assert.True(s.Until("baike(Clone)", 1), s.Screen());
            s.Wait(0.2);
            string screen = s.Screen();
            Assert.Contains("name: label \"侦察机\"", screen);
            Assert.Contains("introduce: label \"侦察机，击落可获得2倍金币\"", screen);
            Ok(s.Click("damianban/toggle_2")); // the boats
            Assert.Contains("introduce: label \"战斗机，击落可获得5倍金币\"", s.Screen());
            Ok(s.Click("baikeexit_btn"));
            s.Wait(0.2);
            Assert.DoesNotContain("baike(Clone)", s.Screen());
        }
    }
}
