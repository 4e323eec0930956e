using System.Collections.Generic;
using Data.CfgData.Excel;
using Data.Model.Item;
using Module.Item.Enum;
using Module.Item.View;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Rules of the battle members (Monster.Die, Hero.Shoot, MonsterPool) and TradePanel's limits.
    [Collection("Engine")]
    public class BattleRulesTests
    {
        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineHost.Frame();
            }
        }

        private static MonsterData NewMonsterData(int id, int gold)
        {
            return new MonsterData { id = id, gold = gold, scale = 1f, SizeType = 1, soundDie = string.Empty, bombDirectly = string.Empty };
        }

        private static Monster NewPooledMonster(MonsterData data, int insId)
        {
            var go = new GameObject("mon" + insId);
            var mon = go.AddComponent<Monster>();
            mon.ResetData();
            mon.data = data;
            mon.insID = insId;
            MonsterPool.GetInstance().pool.Add(mon);
            return mon;
        }

        [Fact]
        public void KillGoldIsServerValueOrRateTimesCannonCostAndNothingForSideKills()
        {
            var data = NewMonsterData(5, 12);
            Assert.Equal(340, Monster.GetKillGold(data, 0, 340, 100));   // online: the server's amount
            Assert.Equal(1200, Monster.GetKillGold(data, 0, 0, 100));    // offline: rate x cannon cost
            Assert.Equal(0, Monster.GetKillGold(data, 1, 5, 100));       // killed by a bomb/chain: paid on the source
        }

        [Fact]
        public void DieMarksDeadOnceAndReturnsTheMonsterToThePool()
        {
            var data = NewMonsterData(7, 3);
            var mon = NewPooledMonster(data, 4242);
            Frames(1);

            mon.Die(1, 5, 0, 10001, false);   // as LinkBomb / EndlessMgr.BombHandler call it
            Assert.True(mon.isDie);
            Assert.False(mon.CanWork);
            Assert.True(Data.AppCache.BattleCache.MonDieTimeMap.ContainsKey(4242));

            mon.Die(1, 5, 0, 10001, false);   // a second death message changes nothing
            Frames(2);
            Assert.False(mon.gameObject.activeSelf);

            // the dead monster of the same config is reused, alive again
            Monster again = MonsterPool.GetInstance().GetMonster(data);
            Assert.Same(mon, again);
            Assert.True(again.gameObject.activeSelf);
            Assert.False(again.isDie);
            Assert.True(again.needInit);
        }

        [Fact]
        public void PoolDoesNotReuseLiveMonstersOrOtherConfigs()
        {
            var data = NewMonsterData(8, 1);
            var other = NewMonsterData(9, 1);
            var live = NewPooledMonster(data, 1);
            var dead = NewPooledMonster(other, 2);
            dead.gameObject.SetActive(false);

            MonsterPool.GetInstance().ClearMonster();
            Assert.False(live.gameObject.activeSelf);

            Monster got = MonsterPool.GetInstance().GetMonster(other);
            Assert.Same(dead, got);
            Assert.Same(live, MonsterPool.GetInstance().GetMonster(data));
        }

        [Fact]
        public void ShootFiresOneBulletFromThePoolAndGivesItsId()
        {
            var psGo = new GameObject("ParticleSystems");
            var ps = psGo.AddComponent<ParticleSystemMgr>();
            ps.pool = new List<GameObject>();
            ps.transParticleSystems = psGo.transform;

            var poolGo = new GameObject("SkillPool");
            var skillPool = poolGo.AddComponent<SkillPool>();
            skillPool.pool = new List<Skill>();
            skillPool.skillsMine = new List<Skill>();
            skillPool.skillsOthers = new List<Skill>();
            skillPool.StartId = 100;

            var sData = new SkillData { id = 1, cost = 10, prefab = "zidan", se1 = string.Empty };
            var bullet = new GameObject("bullet").AddComponent<Skill>();
            bullet.data = sData;
            bullet.server = true;
            bullet.gameObject.SetActive(false);
            skillPool.pool.Add(bullet);

            var heroGo = new GameObject("hero");
            new GameObject("paokou").transform.parent = heroGo.transform;
            var hero = heroGo.AddComponent<Hero>();
            hero.userID = 20002;            // another player's cannon, as EndlessMgr.ShootHandler fires it
            hero.heroData = new HeroData { modelname = "paotai_1_a" };
            hero.skillData = new SkillData[] { sData, null };
            hero.buffs = new List<Buff>();

            int bulletId;
            Assert.True(hero.Shoot(new Vector3(1f, 0f, 5f), out bulletId));
            Assert.Equal(100, bulletId);
            Assert.True(bullet.gameObject.activeSelf);
            Assert.Same(hero, bullet.owner);

            // no free bullet and no prefab to load: nothing is fired
            int secondId;
            Assert.False(hero.Shoot(new Vector3(1f, 0f, 5f), out secondId));
            Assert.Equal(0, secondId);

            // the bullet comes back to the pool: the next shot gets the next id
            bullet.gameObject.SetActive(false);
            Assert.True(hero.Shoot(new Vector3(2f, 0f, 5f), out secondId));
            Assert.Equal(101, secondId);
        }

        private static ItemVo NewItem(int count, int price, CoinType coin, int sellCoin)
        {
            return new ItemVo { Id = 1001, Count = count, Cfg = new ItemExcel { id = 1001, price = price, CoinType = coin, SellCoin = sellCoin, SellCoinType = CoinType.Gold } };
        }

        [Fact]
        public void TradeBuyLimitIsWhatTheMoneyPaysForCappedAt999()
        {
            GameMgr.gold = 1050;
            GameMgr.diamond = 7;
            Assert.Equal(10, TradePanel.GetMaxCount(NewItem(0, 100, CoinType.Gold, 50), false));
            Assert.Equal(3, TradePanel.GetMaxCount(NewItem(0, 2, CoinType.Diamond, 1), false));
            Assert.Equal(0, TradePanel.GetMaxCount(NewItem(0, 2000, CoinType.Gold, 1), false));
            GameMgr.gold = 10000000;
            Assert.Equal(TradePanel.MaxTradeCount, TradePanel.GetMaxCount(NewItem(0, 1, CoinType.Gold, 1), false));
        }

        [Fact]
        public void TradeSellLimitIsTheCountOwnedCappedAt999AndPricesMultiply()
        {
            Assert.Equal(4, TradePanel.GetMaxCount(NewItem(4, 100, CoinType.Gold, 50), true));
            Assert.Equal(0, TradePanel.GetMaxCount(NewItem(0, 100, CoinType.Gold, 50), true));
            Assert.Equal(TradePanel.MaxTradeCount, TradePanel.GetMaxCount(NewItem(5000, 100, CoinType.Gold, 50), true));

            var item = NewItem(4, 100, CoinType.Gold, 50);
            Assert.Equal(300, TradePanel.GetTotalPrice(item, false, 3));
            Assert.Equal(150, TradePanel.GetTotalPrice(item, true, 3));
        }
    }
}
