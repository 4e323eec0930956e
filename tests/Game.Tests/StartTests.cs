using Xunit;

namespace Game.Tests
{
    /// <summary>The start: from the logo to the lobby, and the server-down case.</summary>
    public class StartTests
    {
        [Fact]
        public void StartButtonLogsInAndTheLobbyShowsThePlayer()
        {
            using GameSession s = GameSession.Start();
            // Logo (3 s) -> Open -> Load -> Menu: the status check passes and the start button shows
            s.ToLobby();
            string screen = s.Screen();
            // S2C10006: the new device account's name and gold, as the server stand-in keeps them
            Assert.Contains("玩家", screen);
            Assert.Contains("\"10000\"", screen);
            Assert.Contains("Room1", screen);
            Assert.DoesNotContain("LoginPanel", screen);
            // the heartbeat (C2S10003 every 10 s) keeps the session
            s.Wait(11);
            Assert.Contains("<- 10003", s.ServerOutput);
            Assert.DoesNotContain("closed", s.ServerOutput);
        }

        [Fact]
        public void ServerDownShowsTheMaintenanceMessage()
        {
            using GameSession s = GameSession.Start(withServer: false);
            // the status check fails (no answer), so the start button still shows; the connect then fails
            Assert.True(s.Until("btnStartPlay", 30), s.Output);
            s.Click("LoginPanel/btnStartPlay");
            Assert.True(s.Until("服务器正在维护，请稍后再试！", 20), s.Output);
        }
    }
}
