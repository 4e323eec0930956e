using Xunit;

namespace Game.Tests
{
    /// <summary>The battle task (issue 15, J42): a room running data_task 4 ("击落侦察机": kill 2 侦察机, award 500 gold).</summary>
    public class BattleTaskJobTests
    {
        [Fact]
        public void ARunningTaskShowsItsTargetAndTheLastKillBringsTheResultWithItsAward()
        {
            // the room's task has one of its two kills done; the first 侦察机 waits at the start of way 1, (-20,0,10)
            using GameSession s = GameSession.Start();
            s.ServerGet("/test/config?TaskId=4&TaskDone=1&MonsterSpeed=0.3");
            s.ToLobby();
            s.Click("RoomListPanel/Room1");
            Assert.True(s.Until("killnum: label \"1\"", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            string screen = s.Screen();
            Assert.Contains("totalnum: label \"/2\"", screen);
            Assert.Matches("limtime: label \"00:5\\d\"", screen);
            Assert.Contains("Label: label \"击落侦察机\"", screen); // the S2C10224 warning names the task

            // aim at it and fire: the kill completes the task on the server's side -> S2C10225 with the award
            s.Send("mouse 224 464 down");
            Assert.True(s.Until("gold_num: label \"500\"", 3), s.Output + "\n--- server\n" + s.ServerOutput);
            s.Send("mouse 224 464 up");
            Assert.Contains("-> 10225", s.ServerOutput);
            s.Wait(0.5);
            int shots = System.Text.RegularExpressions.Regex.Matches(s.ServerOutput, "<- 10200").Count;
            Assert.Contains("goldinfo_1goldNum: label \"" + (10000 - shots * 10 + 20 + 500) + "\"", s.Screen());
        }

        [Fact]
        public void EachKillOfTheTasksTargetRaisesItsCounter()
        {
            using GameSession s = GameSession.Start();
            s.ServerGet("/test/config?TaskId=4&MonsterSpeed=0.3");
            s.ToLobby();
            s.Click("RoomListPanel/Room1");
            Assert.True(s.Until("killnum: label \"0\"", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            s.Send("mouse 224 464 down");
            Assert.True(s.Until("killnum: label \"1\"", 3), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.DoesNotContain("-> 10225", s.ServerOutput); // one of two: the task runs on
        }
    }
}
