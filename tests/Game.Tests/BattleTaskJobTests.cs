using Xunit;

namespace Game.Tests
{
    /// <summary>The battle task: a room running data_task 4 ("击落侦察机": kill 2 侦察机, award 500 gold).</summary>
    public class BattleTaskJobTests
    {
        [Fact]
        public void ARunningTaskShowsItsTargetAndTheLastKillBringsTheResultWithItsAward()
        {
            // the room's task has one of its two kills done; the first 侦察机 waits at the start of way 1, (-20,0,10)
            using GameSession s = BattleJobTests.InBattle("TaskId=4&TaskDone=1&MonsterSpeed=0.3");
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
            int shots = GameSession.Count(s.ServerOutput, "<- 10200");
            Assert.Contains("goldinfo_1goldNum: label \"" + (10000 - shots * 10 + 20 + 500) + "\"", s.Screen());

            // the result window closes by itself, the task's windows go with it and the cannon fires again
            s.Wait(3);
            string after = s.Screen();
            Assert.DoesNotContain("jiesuan(Clone)", after);
            Assert.DoesNotContain("renwu_1(Clone)", after);
            s.Send("mouse 500 300 down");
            s.Wait(0.5);
            Assert.True(GameSession.Count(s.ServerOutput, "<- 10200") > shots, s.ServerOutput);
        }

        [Fact]
        public void TwoTargetsShowInTheWindowAndTheTimeOutShowsTheLostPopupForAWhile()
        {
            using GameSession s = BattleJobTests.InBattle("TaskId=1"); // 击落敌机: 5 侦察机 and 10 战斗机 in 2 s
            Assert.True(s.Until("totalnum: label \"/10\"", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.Contains("totalnum: label \"/5\"", s.Screen());
            Assert.True(s.Until("任务失败", 60), s.Output + "\n--- server\n" + s.ServerOutput); // the server's empty S2C10225
            s.Wait(2.5);
            Assert.DoesNotContain("lost(Clone)", s.Screen());
        }

        [Theory]
        [InlineData(2, "task_gold(Clone)", "max_num: label \"5000\"")]   // 金币收集
        [InlineData(3, "hp_progress(Clone)", "max_num: label \"1000\"")] // 击败巨型章鱼
        public void TheGoldAndTheBossTasksShowTheirWindowsUntilTheTimeOutTakesThemAway(int taskId, string window, string target)
        {
            using GameSession s = BattleJobTests.InBattle("TaskId=" + taskId);
            Assert.True(s.Until(window, 20), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.Contains(target, s.Screen());
            Assert.True(s.Until("任务失败", 60), s.Output + "\n--- server\n" + s.ServerOutput); // their short time runs out
            Assert.DoesNotContain("Exception", s.Output);
            Assert.DoesNotContain(window, s.Screen());
        }

        [Fact]
        public void EachKillOfTheTasksTargetRaisesItsCounter()
        {
            using GameSession s = BattleJobTests.InBattle("TaskId=4&MonsterSpeed=0.3");
            Assert.True(s.Until("killnum: label \"0\"", 20), s.Output + "\n--- server\n" + s.ServerOutput);
            s.Send("mouse 224 464 down");
            Assert.True(s.Until("killnum: label \"1\"", 3), s.Output + "\n--- server\n" + s.ServerOutput);
            Assert.DoesNotContain("-> 10225", s.ServerOutput); // one of two: the task runs on
        }
    }
}
