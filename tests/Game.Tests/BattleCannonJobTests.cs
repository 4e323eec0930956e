using System.Net.Http;
using System.Text;
using Xunit;

namespace Game.Tests
{
    /// <summary>The battle's NGUI windows (issue 15): J40 unlocking a cannon in Relievelocked_UI (opened by the server's
    /// prompt 11, whose OK asks C2S10601) and J46's monster encyclopedia BaikeList_UI (the HUD's btnBaike).</summary>
    public class BattleCannonJobTests
    {
        private const int Uin = 100001; // the first account of a fresh server

        private static GameSession InBattle(string account = null)
        {
            GameSession s = GameSession.Start();
            Assert.True(s.Until("btnStartPlay", 30), s.Output);
            Ok(s.Click("LoginPanel/btnStartPlay"));
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
            if (account != null)
            {
                s.ServerGet("/test/set?uin=" + Uin + "&" + account);
            }
            Ok(s.Click("RoomListPanel/Room1"));
            Assert.True(s.Until("BattleHudPanel", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            return s;
        }

        private static void Push(GameSession s, int msg, string json)
        {
            using var http = new HttpClient();
            var body = new StringContent(json, Encoding.UTF8, "application/json");
            string url = "http://127.0.0.1:" + (s.Port + 1) + "/test/push?uin=" + Uin + "&msg=" + msg;
            Assert.Equal("sent 1", http.PostAsync(url, body).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        private static void Ok(string result)
        {
            string last = result.Split('\n')[^1];
            Assert.True(last.StartsWith("ok:") || last.StartsWith("found:"), result);
        }

        [Fact]
        public void ACannonUnlocksForItsGoldAndTooLittleGoldIsRefused()
        {
            // 黄金战机 (data_hero2 id 4) unlocks for 5000 gold; the player has 3000
            using GameSession s = InBattle("Gold=3000");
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
