using System.Collections.Generic;
using Assets.Script.Data.CfgData.Dao;
using Core;
using Data;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Data.Model.User;
using Module.Battle.Enums;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Config tables (Resources/Data/*.json) through the DAOs and DataMgr.
    /// </summary>
    public class DataTests
    {
        // Every tip id the code shows (TipsDao.GetCfg / ShowMsgBoxByTips).
        private static readonly int[] TipIds =
        {
            2012, 2018, 2022, 2027, 2028, 2029, 2035, 2039, 2045, 2050, 2056, 2057, 2058, 2059, 2060, 2062, 2063,
            2064, 2065, 2066, 2068, 2072, 2074, 2075, 2076, 2078, 2079, 2080, 2083
        };

        [Fact]
        public void EveryTableLoadsFromItsFileAndAnswersItsGetters()
        {
            // DAO tables
            Assert.Equal(4, RoomListDao.Inst.Count);
            Assert.Equal("大奖赛", RoomListDao.Inst.GetCfg(1).text);
            Assert.Equal(new[] { 1, 2, 3 }, RoomListDao.Inst.GetCfg(2).HeroLvMap);
            Assert.Null(RoomListDao.Inst.GetCfg(99));
            foreach (int id in TipIds)
            {
                Assert.False(string.IsNullOrEmpty(TipsDao.Inst.GetCfg(id).content), "tip " + id);
            }
            Assert.Equal("进入该海域需要军衔达到上士或VIP等级达到1",
                string.Format(TipsDao.Inst.GetCfg(2035).content, "上士", 1));
            ItemExcel[] items = ItemDao.Inst.GetCfgs();
            Assert.Equal(new[] { 1001, 1002, 1003, 1004 }, System.Array.ConvertAll(items, i => i.id));
            Assert.Equal(new[] { 1 }, ItemDao.Inst.GetCfg(1001).Params);
            Assert.Equal("钻石", ItemDao.Inst.GetCfg(1004).CoinName);
            Assert.Equal(4, Singleton<DjsDao>.Inst.GetDjsCfgsByType(1).Count);
            Assert.Equal(5, Singleton<DjsDao>.Inst.GetCfg(202).RankingMax);
            Assert.Equal(3, BroadcastDao.Inst.GetRandomRobotCfg().type);
            Assert.Equal(2, BroadcastDao.Inst.GetCfgByType(2).id);
            Assert.Equal(5, Singleton<VipDao>.Inst.GetCfgs().Length);
            Assert.Equal("系统邮件", Singleton<MailDao>.Inst.GetCfg(1).Title);

            // DataMgr tables
            DataMgr mgr = Singleton<DataMgr>.Inst;
            Assert.Equal(1, mgr.GetHeroData(101).skill1);
            Assert.Equal("feiji_2", mgr.GetHeroModelName(205));
            Assert.NotNull(mgr.GetHeroData(GlobalConstants.storyHeroID));
            Assert.Equal(4, mgr.GetAllHero2Datas().Count);
            Assert.Equal(1, mgr.GetHero2Data(2).param);
            Assert.Equal(3, mgr.GetAllDailyDatas().Count);
            Assert.Equal("1,2000", mgr.GetDailyData(1).awardcoin);
            Assert.Equal(3, mgr.GetTaskData(1).target.Length);
            Assert.Equal(50, mgr.GetSkillData(5).cost);
            Assert.Equal(BuffType.LockTarget, mgr.GetBuffData(2).type);
            Assert.Equal("锁定", mgr.GetItemData(1002).name);
            Assert.Equal("巨型章鱼", mgr.GetMonsterData(5).name);
            Assert.Equal(3, mgr.GetMonsterDataBySort(3).id);
            Assert.Equal("巨型章鱼", mgr.GetRandomBossName());
            Vector3 p = mgr.GetWayPoints(1)[0];
            Assert.Equal(-20f, p.x);
            Assert.Equal(10f, p.z);
            Assert.Equal(3, mgr.GetAllWayPointCfgs().Count);
            Assert.Equal(14, mgr.GetWayEventData(2, 2, 2).eventtype);
            Assert.Null(mgr.GetWayEventData(1, 1, 1));
            Assert.Equal(1, mgr.GetLifeEventData(5, 3, 0.2f).eventtype);
            Assert.Equal(3, mgr.GetAllGiftDatas().Count);
            Assert.Equal("新手礼包", mgr.GetGiftData(1).name);
            Assert.Equal(3, mgr.GetLadderAwardCfgsByType(SortListTypes.SLT_Rank).Count);
            Assert.Equal(100000, mgr.GetLadderAwardData(101).award);
            Assert.Equal(8, mgr.GetAllLoginAwardDatas().Count);
            Assert.Equal(3000, mgr.GetLoginAward(3));
            Assert.Equal(7, mgr.GetAllNewPayAwardDatas().Count);
            Assert.Contains(".", mgr.GetRandomName());
            Assert.Equal("上士", mgr.GetRankData(3).name);
            Assert.Equal(8, mgr.GetAllRankData().Count);
            Assert.Equal(8, mgr.GetAllRankNeed().Length);
            Assert.NotEqual(string.Empty, mgr.GetHelpContent(1));
            Assert.Equal(5, mgr.GetAllVipDatas().Count);
            Assert.Equal(2, mgr.GetVipData(2).hero);
            mgr.LoadFaceData();
            Assert.Equal(4, mgr.faceData.data.Count);
            Assert.Equal(103, mgr.GetFaceData(3).condition);
            Assert.Equal("加油！", mgr.GetEmotionData(3).content);
            Assert.Equal("attack", DataMgr.CmdAnalysisS2L("a"));
            Assert.Equal(1, mgr.GetSpNumType("13412345678"));
            Assert.Equal(3, mgr.GetMonsterStar(2, 150f));
            Assert.Equal("深海中藏着无数宝藏。", mgr.GetHistory(2));
            Assert.Equal("巨型章鱼", mgr.GetBossTalkData(1).name);
            Assert.Equal(1, mgr.GetShareData(1).count);
            Assert.Equal("2.0.5976", mgr.GetVersionData(1).version);
            Assert.NotEqual("祝你好运！", mgr.GetRandTips());

            var endless = new List<EndlessData>();
            mgr.GetEndlessData(ref endless, 1);
            Assert.Equal(2, endless.Count);
            var endlessCon = new List<EndlessContentData>();
            mgr.GetEndlessConData(ref endlessCon, 1);
            Assert.Equal(2, endlessCon.Count);
            var storyCon = new List<StoryContentData>();
            mgr.GetStoryConData(ref storyCon, 1);
            Assert.Equal(11, storyCon.Count);
            var story = new List<StoryData>();
            mgr.GetStoryData(ref story, 1);
            Assert.Equal("aside", story[0].prefab);
            var bomb = new List<BombContentData>();
            mgr.GetBombConData(ref bomb, 1);
            Assert.Equal(2, bomb.Count);
        }

        [Theory]
        [InlineData(50, 1, 0, -1)]          // gold short of every room
        [InlineData(500, 1, 0, 2)]
        [InlineData(30000, 1, 0, 2)]        // gold enough for room 3, rank and VIP too low
        [InlineData(30000, 3, 0, 3)]        // rank reaches room 3
        [InlineData(30000, 1, 1, 3)]        // VIP reaches room 3
        [InlineData(300000, 3, 0, 3)]       // gold enough for room 4, rank too low
        [InlineData(300000, 5, 0, 4)]
        [InlineData(300000, 1, 3, 4)]
        public void QuickStartPicksTheHighestRoomTheGoldRankAndVipAllow(int gold, int rank, int vip, int room)
        {
            int oldGold = GameMgr.gold;
            UserCache.Inst.Self = new UserInfoVo { Rank = rank };
            AppCache.VipCache.VipLevel = vip;
            GameMgr.gold = gold;
            try
            {
                Assert.Equal(room, Singleton<DataMgr>.Inst.GetQuickStartRoom());
            }
            finally
            {
                GameMgr.gold = oldGold;
                AppCache.VipCache.VipLevel = 0;
            }
        }
    }
}
