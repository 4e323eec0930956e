using UnityEngine;

// The other half of Monster: death, the boss's set-up and the carrier's clean-up.
public partial class Monster
{
    /// <summary>
    /// 死亡：播放死亡效果，给击杀者发金币(奖章)，标记死亡，稍后回到怪物池
    /// type 0：value为服务器算好的金币，0时按怪物倍率*炮的消耗计算(单机)；其它type：被炸弹/闪电链连带击杀，金币已算在主怪物上
    /// </summary>
    public void Die(int type, int value, int diamond, int userId, bool bShowAddNum = true)
    {
        if (isDie)
        {
            return;
        }
        isDie = true;
        life = 0;
        beKilledUserID = userId;
        Data.AppCache.BattleCache.MonDieTimeMap[insID] = Time.realtimeSinceStartup;
        // 杀怪任务(type 1)：击落的怪计入任务进度
        if (GameMgr.doTask && CurTaskData.data.type == 1)
        {
            CurTaskData.Kill(data.id);
        }

        if (!string.IsNullOrEmpty(data.soundDie) && AudioMgr.GetInstance() != null)
        {
            AudioMgr.GetInstance().PlaySound(data.soundDie, false, false, 1, false);
        }
        ParticleSystemMgr psMgr = bShowAddNum ? ParticleSystemMgr.GetInstance() : null;
        if (psMgr != null)
        {
            string psName = data.bombDirectly;
            if (string.IsNullOrEmpty(psName))
            {
                psName = this.type == 1 ? "FeiJiBaoZa01" : "chuanBaoZa01";
            }
            psMgr.GenParticleSystem(psName, base.transform.position, base.transform.rotation, true, 0f);
        }

        if (type == 0 && userId != 0)
        {
            int cost = 0;
            if (value <= 0 && GameMgr.offlineMode && Core.MonSingleton<Battle>.IsExist())
            {
                Hero hero = Battle.GetInstance().GetHero(userId);
                if (hero != null)
                {
                    cost = hero.skillData[hero.curState].cost;
                }
            }
            int gold = GetKillGold(data, type, value, cost);
            if (gold > 0)
            {
                GenGold(gold, userId, data.SizeType == -1 ? data.uiName : string.Empty, 0, bShowAddNum);
                if (data.SizeType == -1 && !GameMgr.offlineMode)
                {
                    DivideGold(userId);
                }
            }
            if (diamond > 0)
            {
                GenGold(-diamond, userId, string.Empty, 0, bShowAddNum);
            }
        }

        if (data.SizeType == -1)
        {
            ClearHangmu();
        }
        Invoke("DieOver", bShowAddNum ? 0.5f : 0f);
    }

    /// <summary>
    /// 击杀得到的金币：服务器给的value；单机(value为0)按怪物倍率*炮的消耗；连带击杀(type非0)没有
    /// </summary>
    public static int GetKillGold(MonsterData data, int type, int value, int heroCost)
    {
        if (type != 0)
        {
            return 0;
        }
        if (value > 0)
        {
            return value;
        }
        return data.gold * heroCost;
    }

    /// <summary>
    /// Boss初始化：受伤状态清零，记录能量点(ref2*)
    /// </summary>
    public void InitBoss()
    {
        hurtState = 0;
        bossHurtPs.Clear();
        energyInfos.Clear();
        Transform[] trans = base.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name.StartsWith("ref2"))
            {
                EnergyInfo info = new EnergyInfo();
                info.refTrans = trans[i];
                energyInfos.Add(info);
            }
        }
        genShieldTime = new float[energyInfos.Count];
    }

    /// <summary>
    /// 航母离场：它带出来的飞机一起清除
    /// </summary>
    public void ClearHangmu()
    {
        Monster[] monsters = GameObject.FindObjectsOfType<Monster>();
        for (int i = 0; i < monsters.Length; i++)
        {
            Monster mon = monsters[i];
            if (mon == this || (mon.boss != this && mon.bindBoss != this))
            {
                continue;
            }
            Data.AppCache.BattleCache.MonDieTimeMap[mon.insID] = Time.realtimeSinceStartup;
            MonsterPool.GetInstance().DestroyMonster(mon);
        }
    }
}
