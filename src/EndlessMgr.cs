/*
 * Runs the endless-mode battle on the client: it registers handlers for server battle messages,
 * keeps the live Monster list, and advances timers each frame. Awake registers every handler and
 * OnDestroy removes them, so the two lists have to stay paired. Server messages create, move,
 * hurt, kill or remove monsters by instance id through GenMonster and GetMonster, which both work
 * on allMonsters. Deferred summons wait in callMonsters and are spawned from Update once their
 * timers run out. Update also watches the idle timer, runs a requested battle reset, retries a
 * pending boss binding, and calls GlobalClient.ClientExec once per frame.
 */
using Core;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Game.Battle;
using TMSpace;
using Protocol;
using Protocol.Battle;
using Protocol.Common;
using Protocol.Room;
using Core.Asset;
using Game.Scenes;
using Game;
using DG.Tweening;
using Core.Panel;
using Managers;
using Protocol.Member;
using Module.Statistics;
using Protocol.Task;
using Helpers;
using Protocol.Snapshot;

/// <summary>
/// 无尽模式GameMgr
/// </summary>
public class EndlessMgr : Core.MonSingleton<EndlessMgr>, IBattleMgr
{
    #region 公有变量

    /// <summary>
    /// 执行清除战斗
    /// </summary>
    public bool DoClearBattle = false;

    /// <summary>
    /// 所有的怪物
    /// </summary>
    public List<Monster> allMonsters = new List<Monster>();

    #endregion

    #region 私有变量

    /// <summary>
    /// 需要召唤的怪物列表
    /// </summary>
    private List<CallMonster> callMonsters = new List<CallMonster>();

    /// <summary>
    /// 等待绑定boss的怪物
    /// </summary>
    private int preMonster = 0;

    /// <summary>
    /// 记录CallMonster参数的类
    /// </summary>
    private class CallMonster
    {
        /// <summary>
        /// Instance id that the monster will get when it is finally spawned.
        /// </summary>
        public int ins_id;
        /// <summary>
        /// Template id passed to GenMonster to look up MonsterData.
        /// </summary>
        public int id;
        public int user_id;//召唤怪物所属人
        /// <summary>
        /// Instance id of the boss; it is looked up again at spawn time, so the boss may already be
        /// gone by then.
        /// </summary>
        public int boss_id;
        /// <summary>
        /// Copied to the monster only when its SizeType is -4 or -6.
        /// </summary>
        public float r1;
        public float r2;
        /// <summary>
        /// Position in the summon message, stored on the monster as callPosID.
        /// </summary>
        public int pos_id;
        /// <summary>
        /// Seconds left before spawning, computed as the message time multiplied by the entry's
        /// position in the list.
        /// </summary>
        public float interval;
    }

    #endregion

    #region Mono condition

    /// <summary>
    /// 获取单例类对象
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static new EndlessMgr GetInstance()
    {
        return MonSingleton<EndlessMgr>.Inst;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Handlers are registered in Awake so that messages arriving before Start are already
        // routed here.
        InitListener();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnDestroy()
    {
        RemoveListener();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Resets the idle timer and the skill id counter each time a new battle manager starts.
        GameMgr.noShootTime = 0f;
        SkillPool.GetInstance().StartId = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Accumulates time since the counter was last reset; once it exceeds noShootTimeMax the
        // player is sent back with AwayRoomOut.
        GameMgr.noShootTime += Time.deltaTime;

        if (DoClearBattle)
        {
            // The flag is cleared first so the reset runs only once per request.
            DoClearBattle = false;
            // In a type 15 task, a clear request ends the session instead of rebuilding the
            // battle.
            if (GameMgr.doTask && CurTaskData.data.type == 15)
            {
                GameMgr.noShootTime = 0f;
                AwayRoomOut();
            }
            else
            {
                // Clears local state before asking the server for battle data;
                // RevBattleDataHandler then rebuilds the battle from the reply.
                ClearBattleData();
                Core.Singleton<GlobalClient>.Inst.GetBattleData();
            }
        }
        else if (GameMgr.noShootTime > GlobalConstants.noShootTimeMax)
        {
            // The timer is reset so the message box is raised once per timeout, not every frame
            // after it.
            GameMgr.noShootTime = 0f;
            AwayRoomOut();
        }

        for (int i = 0; i < callMonsters.Count; i++)
        {
            CallMonster call = callMonsters[i];
            // Example: an entry with interval 1.0 at 60 fps drops by about 0.0167 per frame and
            // spawns on roughly the 60th frame.
            call.interval -= Time.deltaTime;
            if (call.interval <= 0f)
            {
                // Path 0 is only a placeholder; when the boss still exists, the boss's path
                // replaces it.
                Monster mon = GenMonster(call.ins_id, call.id, 0);
                if (mon != null)
                {
                    mon.boss = GetMonster(call.boss_id);
                    if (mon.boss != null)
                        mon.path = mon.boss.path;
                    if (mon.data.SizeType == -4 || mon.data.SizeType == -6)
                    {
                        mon.r1 = call.r1;
                        mon.r2 = call.r2;
                    }
                    mon.callPosID = call.pos_id;
                    mon.aimHeroUserId = call.user_id;
                    // InitData runs after every field is set, because it is the last step of
                    // spawning.
                    mon.InitData();
                }
                // The entry is removed even if GenMonster returned null, so a missing template is
                // not retried.
                callMonsters.Remove(call);
                // Steps the index back so the entry that moved into slot i after the removal is
                // not skipped.
                i--;
            }
        }

        // Retries a failed binding every frame until a boss and the monster both exist.
        if (CurTaskData.data != null && CurTaskData.data.type == 15 && preMonster > 0)
        {
            BossBindMonster(preMonster);
        }

        // Runs the client's per-frame work after all local spawning has been done.
        Core.Singleton<GlobalClient>.Inst.ClientExec();
    }

    /// <summary>
    /// 对怪物绑定boss
    /// </summary>
    /// <param name="ins_id"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BossBindMonster(int ins_id)
    {
        // First detaches every SizeType -10 monster from its boss in both directions, so at most
        // one monster is bound when this method succeeds.
        for (int i = 0; i < allMonsters.Count; i++)
        {
            Monster old = allMonsters[i];
            if (old.data.SizeType == -10 && old.bindBoss != null)
            {
                old.bindBoss.bindBossMon = null;
                old.bindBoss = null;
            }
        }

        bool bound = false;
        Monster mon = GetMonster(ins_id);
        if (mon != null)
        {
            // Both sides of the link are set: the monster points to the boss and the boss points
            // back through bindBossMon.
            mon.bindBoss = Battle.GetInstance().GetBoss();
            if (mon.bindBoss != null)
            {
                mon.bindBoss.bindBossMon = mon;
                TaskController.GetInstance().taskContent.ShowBindMonster(mon, false);
                bound = true;
            }
        }
        preMonster = 0;
        // When either the monster or the boss is missing, the id is stored so that Update tries
        // again on the next frame.
        if (!bound)
            preMonster = ins_id;
    }

    /// <summary>
    /// 根据Weight权重获得对应的数据
    /// </summary>
    /// <param name="datas"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private EndlessData GetDataByWeight(List<EndlessData> datas)
    {
        // Picks an entry with probability proportional to its weight. Example: weights 2, 3, 5
        // give a total of 10; Random.Range(0, 10) returns 0 to 9, and rand 4 fails against
        // cumulative 2 but passes against 5, so the second entry is returned.
        int weight = 0;
        for (int i = 0; i < datas.Count; i++)
            weight += datas[i].weight;
        // An empty list or weights that add up to zero give null instead of calling Random.Range
        // with an empty range.
        if (weight == 0)
            return null;
        int rand = UnityEngine.Random.Range(0, weight);
        weight = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            weight += datas[i].weight;
            if (rand < weight)
                return datas[i];
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadBattleTask()
    {
        GlobalClient client = Core.Singleton<GlobalClient>.Inst;
        // Any current task is cleared first, so when eventID is zero or less the battle ends up
        // with no task.
        TaskController.GetInstance().ClearTask();
        if (client.eventID > 0)
        {
            TaskController.GetInstance().LoadTask(client.eventID);
            // Restores the elapsed event time and finish state that the client has stored, so a
            // task reloaded mid-battle resumes where it was.
            CurTaskData.time = client.eventTime;
            CurTaskData.Update(client.eventFinish);
        }
    }

    /// <summary>
    /// 清理战场
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ClearBattleData()
    {
        // Drops other players' info, pooled monsters, skills, particles and the task. The
        // death-time map is also cleared so stale entries do not affect CheckMonDie in the rebuilt
        // battle.
        Core.Singleton<GlobalClient>.Inst.ClearOtherInfo();
        MonsterPool.GetInstance().ClearMonster();
        allMonsters.Clear();
        SkillPool.GetInstance().ClearSkill();
        ParticleSystemMgr.GetInstance().Clear();
        TaskController.GetInstance().ClearTask();
        Data.AppCache.BattleCache.MonDieTimeMap.Clear();
    }

    /// <summary>
    /// 挂机房退出
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AwayRoomOut()
    {
        // Shows a fixed text in a message box; what happens when it is closed depends on
        // TipsHelper.ShowMsgbox and its arguments.
        string msg = "由于长时间的离开，您将回到大厅重新游戏";
        TipsHelper.ShowMsgbox(msg, -1, 1);
    }

    /// <summary>
    /// 清除战斗
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Clear()
    {
        // Removes every monster but keeps queued callMonsters, unlike ClearBattleData.
        MonsterPool.GetInstance().ClearMonster();
        this.allMonsters.Clear();

        // Loads the prefab and spawns one instance of it, together with a sound, each time the
        // battle is cleared.
        UnityEngine.Object liuhaianniu = ResMgr.GetInstance().Load("Prefabs/Model/Other/haiou", false);
        GameObject.Instantiate(liuhaianniu);
        AudioMgr.GetInstance().PlaySound("bird", false);

        Data.AppCache.BattleCache.MonDieTimeMap.Clear();
    }

    /// <summary>
    /// 表情
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendEmotion(int id)
    {
        // Sends the emotion id to the server; the emotion is shown when the server's S2C10103
        // arrives in RecvEmotionHandler.
        C2S10103 msg = new C2S10103();
        msg.Id = id;
        NetMgr.Inst.SendMsg(msg);
        // The arguments 5 and 1 are passed to DailyMgr as they are.
        DailyMgr.GetInstance().TaskExec(5, 1);
    }

    /// <summary>
    /// 生成怪物
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GenMonster(int insId, int templateId, int path, float fastTime = 0)
    {
        // Returns null and logs an error when the template id has no MonsterData, so every caller
        // must null-check the result.
        MonsterData data = Core.Singleton<DataMgr>.Inst.GetMonsterData(templateId);
        if (data == null)
        {
            string msgInfo = "";
            msgInfo = string.Format("怪物【insID：{0}】【id：{1}】【path：{2}】不存在", insId, templateId, path);
            Debug.LogError(msgInfo);
            return null;
        }
        // Takes a Monster from the pool for this data and resets it: life is set to 1, speed and
        // angular speed come from the template, and the accelerate time is set. Callers then set
        // more fields and call InitData.
        Monster mon = MonsterPool.GetInstance().GetMonster(data);
        if (mon != null)
        {
            mon.id = templateId;
            mon.path = path;
            mon.insID = insId;
            mon.data = data;
            mon.life = 1;
            mon.speed = data.velocity;
            mon.angular = data.angularVelocity;

            mon.accelerateTime = mon.showAccelerateTime = fastTime;
            // Only registered monsters can be found by GetMonster, so they can receive later move,
            // hurt and die messages.
            this.allMonsters.Add(mon);
            return mon;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 怪物移动
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MonsterMove(int insId, int wp_id)
    {
        Monster mon = GetMonster(insId);
        if (mon == null)
        {
            // An unknown id is only logged; CheckMonDie tells a monster that died earlier apart
            // from one that never existed.
            CheckMonDie(insId, "MonsterMove");
            return;
        }
        // A monster already marked clear ignores move orders.
        if (mon.clear)
        {
            return;
        }
        mon.cliWayPoint = wp_id;
        // Resetting delayTime makes the new waypoint take effect at once.
        mon.delayTime = 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool MonsterAccelerate(int insId, float fastTime)
    {
        // Returns true only when a live, uncleared monster took the new time; the caller logs only
        // in that case.
        Monster mon = GetMonster(insId);
        if (mon == null)
        {
            return false;
        }
        if (mon.clear)
        {
            return false;
        }
        mon.accelerateTime = fastTime;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MonsterHurt(int insId, Vector3 pos, float life)
    {
        Monster mon = GetMonster(insId);
        if (mon != null)
        {
            // Hands the hit position and the server's life value to the monster.
            mon.BeShootServer(pos, life);
        }
        else
        {
            CheckMonDie(insId, "MonsterHurt");
        }
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <param name="diamond"></param>
    /// <param name="userId"></param>
    /// <param name="insId"></param>
    /// <param name="bShowAddNum">是否显示加分</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MonsterDie(int type, int value, int diamond, int userId, int insId, bool bShowAddNum = true)
    {
        Monster mon = GetMonster(insId);
        if (mon != null)
        {
            // The monster's Die method handles reward display using the given type, value and
            // diamond values.
            mon.Die(type, value, diamond, userId, bShowAddNum);
        }
        else
        {
            CheckMonDie(insId, "MonsterDie");
        }
    }

    /// <summary>
    /// 怪物消失
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MonsterDisappear(int insId)
    {
        Monster mon = GetMonster(insId);
        if (mon != null)
        {
            // The monster is taken out of allMonsters and hidden at once, without Die.
            RemoveMon(mon);
        }
        else
        {
            CheckMonDie(insId, "MonsterDisappear");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckMonDie(int insId, string funName = "")
    {
        // Appends a colon as a separator; a null or empty name becomes an empty string.
        if (!string.IsNullOrEmpty(funName))
        {
            funName += ":";
        }
        else
        {
            funName = string.Empty;
        }
        float timeout = 0;
        // The map holds a timestamp in realtimeSinceStartup terms for each dead instance id.
        // Example: a timestamp of 100.0 checked at 101.5 gives 1.5, which is over one second, so a
        // warning is logged.
        bool isDie = Data.AppCache.BattleCache.MonDieTimeMap.TryGetValue(insId, out timeout);
        if (isDie)
        {
            float curTime = Time.realtimeSinceStartup - timeout;
            if (curTime > 1)
            {
                Debug.LogWarning(funName + string.Format(" Monster(id={0}) is clear，timeout={1}", insId, curTime));
            }
            // Each entry is used only once: a second late message for the same id logs "not
            // found".
            Data.AppCache.BattleCache.MonDieTimeMap.Remove(insId);
        }
        else
        {
            // No death record means the id was unknown to this client.
            Debug.LogWarning(funName + string.Format(" Monster(id={0}) is not found", insId));
        }
    }

    /// <summary>
    /// 怪物清除
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MonsterClear()
    {
        for (int i = 0; i < allMonsters.Count; i++)
        {
            Monster mon = allMonsters[i];
            // Hidden SizeType -1 monsters are removed and deactivated without Clear; every other
            // monster stays in the list and runs its own Clear.
            if (mon.sinkHind && mon.data.SizeType == -1)
            {
                allMonsters.RemoveAt(i);
                mon.gameObject.SetActive(false);
                // Steps the index back because RemoveAt shifted the next monster into slot i.
                i--;
                continue;
            }
            mon.Clear();
        }
        // Pending deferred summons are dropped so they cannot spawn after the clear.
        callMonsters.Clear();
    }

    /// <summary>
    /// 通过实例id获得怪物
    /// </summary>
    /// <param name="insId"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetMonster(int insId)
    {
        // Linear scan on every lookup; the cost grows with the number of live monsters.
        for (int i = 0; i < allMonsters.Count; i++)
        {
            Monster mon = allMonsters[i];
            if (mon.insID == insId)
                return mon;
        }
        return null;
    }

    /// <summary>
    /// 通过配置id获取怪物cfg_id = monster_template.id
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetMonByCfgId(int cfgId)
    {
        for (int i = 0; i < allMonsters.Count; ++i)
        {
            Monster mon = allMonsters[i];
            // Matches the template id in the MonsterData, not the instance id; the first monster
            // in list order is returned.
            if (mon.data.id == cfgId)
                return mon;
        }
        return null;
    }

    /// <summary>
    /// 通过类型获得怪物
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetMonByType(int type)
    {
        for (int i = 0; i < allMonsters.Count; i++)
        {
            Monster mon = allMonsters[i];
            // Returns the first monster whose SizeType equals the type, or null.
            if (mon.data.SizeType == type)
                return mon;
        }
        return null;
    }

    /// <summary>
    /// 清除某个怪物
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveMon(Monster mon)
    {
        // Hidden but not returned to the pool here; MonsterPool.ClearMonster is what releases
        // pooled monsters.
        this.allMonsters.Remove(mon);
        mon.gameObject.SetActive(false);
    }

    #endregion

    #region 服务器返回信息处理

    #region 初始化及移除监听

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitListener()
    {
        NetMgr net = NetMgr.Inst;
        // Every message type added here has a matching removal in RemoveListener; a type added
        // here without a removal would keep a handler on a destroyed object.
        net.AddMsgListener<S2C10200>(ShootHandler);
        net.AddMsgListener<S2C10203>(RevBattleDataHandler);
        net.AddMsgListener<S2C10206>(SynHitGoldBoss);
        net.AddMsgListener<S2C10208>(SynBossShoot);
        net.AddMsgListener<S2C10212>(SynCountDown);
        net.AddMsgListener<S2C10213>(SynSummonMonster);
        net.AddMsgListener<S2C10214>(SynBossSummonMonster);
        net.AddMsgListener<S2C10215>(SynPushMonster);
        net.AddMsgListener<S2C10216>(SynMonsterMove);
        net.AddMsgListener<S2C10217>(SynMonsterAccelerate);
        net.AddMsgListener<S2C10218>(SynMonsterHurt);
        net.AddMsgListener<S2C10219>(SynMonsterDie);
        net.AddMsgListener<S2C10220>(SynMonsterDisappear);
        net.AddMsgListener<S2C10221>(SynMonsterClear);
        net.AddMsgListener<S2C10222>(SynBossActive);
        net.AddMsgListener<S2C10224>(SynPushEvent);
        net.AddMsgListener<S2C10225>(SynEventFinish);
        net.AddMsgListener<S2C10227>(TriggerSkillHandler);
        net.AddMsgListener<S2C10228>(BombHandler);
        net.AddMsgListener<S2C10229>(LinkBombHandler);
        net.AddMsgListener<S2C10231>(UpdateBuffHandler);
        net.AddMsgListener<S2C10103>(RecvEmotionHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RemoveListener()
    {
        NetMgr net = NetMgr.Inst;
        // NetMgr may be gone during shutdown, in which case there is nothing to unregister.
        if (net == null)
            return;
        net.RemoveMsgListener<S2C10200>(ShootHandler);
        net.RemoveMsgListener<S2C10203>(RevBattleDataHandler);
        net.RemoveMsgListener<S2C10206>(SynHitGoldBoss);
        net.RemoveMsgListener<S2C10208>(SynBossShoot);
        net.RemoveMsgListener<S2C10213>(SynSummonMonster);
        net.RemoveMsgListener<S2C10212>(SynCountDown);
        net.RemoveMsgListener<S2C10214>(SynBossSummonMonster);
        net.RemoveMsgListener<S2C10215>(SynPushMonster);
        net.RemoveMsgListener<S2C10216>(SynMonsterMove);
        net.RemoveMsgListener<S2C10217>(SynMonsterAccelerate);
        net.RemoveMsgListener<S2C10218>(SynMonsterHurt);
        net.RemoveMsgListener<S2C10219>(SynMonsterDie);
        net.RemoveMsgListener<S2C10220>(SynMonsterDisappear);
        net.RemoveMsgListener<S2C10221>(SynMonsterClear);
        net.RemoveMsgListener<S2C10222>(SynBossActive);
        net.RemoveMsgListener<S2C10224>(SynPushEvent);
        net.RemoveMsgListener<S2C10225>(SynEventFinish);
        net.RemoveMsgListener<S2C10227>(TriggerSkillHandler);
        net.RemoveMsgListener<S2C10228>(BombHandler);
        net.RemoveMsgListener<S2C10229>(LinkBombHandler);
        net.RemoveMsgListener<S2C10231>(UpdateBuffHandler);
        net.RemoveMsgListener<S2C10103>(RecvEmotionHandler);
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateBuffHandler(S2C10231 msg)
    {
        // The local player's own buff change is skipped; only other heroes are updated from the
        // message.
        if (msg.Uin == GameMgr.userID)
        {
            return;
        }
        Hero hero = MonSingleton<Battle>.Inst.GetOtherHero(msg.Uin);
        if (hero == null)
        {
            Debug.LogError("找不到英雄, userid=" + msg.Uin);
            return;
        }
        hero.UpdateBuff(msg.Buff, msg.Param);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynHitGoldBoss(S2C10206 msg)
    {
        Monster mon = Battle.GetInstance().GetBoss();
        // The sender's gold is updated even when no boss is present.
        Core.Singleton<GlobalClient>.Inst.UpdateGold(msg.Uin, msg.UserGold);
        if (mon != null)
        {
            mon.BossGoldBeShoot(msg.Gold, msg.Uin);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynBossShoot(S2C10208 msg)
    {
        // Task boss scripts are refreshed and their missiles cleared before the boss null check,
        // so they are updated even without a boss.
        Monster mon = Battle.GetInstance().GetBoss();
        // One array is filled again for each shoot entry with that entry's five values before
        // GenMissile is called.
        float[] target = new float[5];
        if (TaskController.GetInstance().taskBossBlackScript != null)
        {
            TaskController.GetInstance().taskBossBlackScript.UpdateShootState();
            if (GameMgr.doTask)
                TaskController.GetInstance().taskBossBlackScript.UpdateData();
            TaskController.GetInstance().taskBossBlackScript.ClearMissile();
            TaskController.GetInstance().taskBossBlackScript.bossShootTime = msg.ShootTime;
        }
        else if (TaskController.GetInstance().taskBossGoldScript != null)
        {
            TaskController.GetInstance().taskBossGoldScript.ClearMissile();
        }
        if (mon == null)
        {
            return;
        }
        List<BossShootData> shoots = msg.ShootList;
        for (int i = 0; i < shoots.Count; i++)
        {
            BossShootData data = shoots[i];
            int userID = data.Uin;
            int insID = data.InsId;
            int active = data.Active;
            target[0] = data.R1;
            target[1] = data.R2;
            target[2] = data.R3;
            target[3] = data.R4;
            target[4] = data.R5;
            mon.GenMissile(insID, userID, active, target);
        }
        // Plays a different shoot animation depending on the task type: legacy Animation for type
        // 2, and an Animator trigger for type 4.
        if (CurTaskData.data.type == 2)
        {
            mon.GetComponentInChildren<Animation>().Play();
        }
        else if (CurTaskData.data.type == 4)
        {
            mon.GetComponent<Animator>().SetTrigger("fashe");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynCountDown(S2C10212 msg)
    {
        if (msg == null)
        {
            return;
        }

        // Closes the bomb tip panel, if it is open, before the countdown appears.
        if (PanelMgr.Inst.IsOpenPanelByName("BombTipPanel"))
        {
            PanelMgr.Inst.ClosePanel("BombTipPanel", true);
        }
        float time = msg.Time;
        Endless_UI.GetInstance().ShowCountDown(time);

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynSummonMonster(S2C10213 msg)
    {
        int insId;
        int id;
        int path;
        int wpId;
        // The boss is read before the null check, and every summoned monster is linked to it, even
        // if it is null.
        Monster boss = Battle.GetInstance().GetBoss();
        if (msg == null)
        {
            return;
        }
        // In a type 5 task the boss sinks when it summons.
        if (CurTaskData.data.type == 5 && boss != null)
        {
            boss.Sink();
        }
        List<SummonMonsterData> monsters = msg.Monsters;
        for (int i = 0; i < monsters.Count; i++)
        {
            SummonMonsterData data = monsters[i];
            insId = data.InsId;
            id = data.Id;
            path = data.Path;
            wpId = data.PosRand;
            Monster mon = GenMonster(insId, id, path);
            if (mon != null)
            {
                mon.boss = boss;
                mon.cliWayPoint = wpId;
                // Gives each summoned monster a small non-zero client time before InitData.
                mon.cliTime = 0.01f;
                mon.InitData();
            }
        }
        TaskController.GetInstance().taskContent.ShowBossTalk1(boss);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynBossSummonMonster(S2C10214 msg)
    {
        Monster boss = Battle.GetInstance().GetBoss();
        if (msg == null)
        {
            return;
        }
        float[] r = new float[5];
        // Collects each distinct boss that took part, so its callCount rises once per message, not
        // once per summoned monster.
        List<Monster> bossList = new List<Monster>();
        List<BossSummonMonsterData> monsters = msg.Monsters;
        for (int i = 0; i < monsters.Count; i++)
        {
            BossSummonMonsterData data = monsters[i];
            int uid = data.Uin;
            int insId = data.InsId;
            int id = data.Id;
            int boss_id = data.BossActive;
            float time = data.Time;
            r[0] = data.R1;
            r[1] = data.R2;
            r[2] = data.R3;
            r[3] = data.R4;
            r[4] = data.R5;
            // The first entry, and any entry with zero time, spawns now. Later entries are queued
            // with interval time × i: with time 0.5, entries 1, 2 and 3 spawn after 0.5, 1.0 and
            // 1.5 seconds.
            if (i > 0 && time > 0f)
            {
                CallMonster call = new CallMonster();
                call.user_id = uid;
                call.ins_id = insId;
                call.id = id;
                call.boss_id = boss_id;
                call.interval = time * i;
                call.r1 = r[0];
                call.r2 = r[1];
                call.pos_id = i;
                callMonsters.Add(call);
                // The boss is counted now even though its minion spawns later.
                Monster mon = GetMonster(boss_id);
                if (mon != null && !bossList.Contains(mon))
                    bossList.Add(mon);
            }
            else
            {
                Monster bind_mon = GenMonster(insId, id, 0);
                if (bind_mon != null)
                {
                    bind_mon.boss = GetMonster(boss_id);
                    if (bind_mon.boss != null)
                    {
                        if (!bossList.Contains(bind_mon.boss))
                            bossList.Add(bind_mon.boss);
                        bind_mon.path = bind_mon.boss.path;
                        // SizeType -4 takes r1 and r2 only when the message has more than one
                        // monster, and -6 always takes them. A -5 in the first slot increases the
                        // boss's aroundCount instead.
                        if ((bind_mon.data.SizeType == -4 && monsters.Count > 1) || bind_mon.data.SizeType == -6)
                        {
                            bind_mon.r1 = r[0];
                            bind_mon.r2 = r[1];
                        }
                        else if (i == 0 && bind_mon.data.SizeType == -5)
                        {
                            bind_mon.boss.aroundCount++;
                        }
                    }
                    // Set on every immediately spawned monster, including one whose boss was not
                    // found.
                    bind_mon.aimHeroUserId = uid;
                    bind_mon.callPosID = i;
                    bind_mon.InitData();
                }
            }
        }
        for (int i = 0; i < bossList.Count; i++)
        {
            bossList[i].callCount++;
        }
        TaskController.GetInstance().taskContent.ShowBossTalk1(boss);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynPushMonster(S2C10215 msg)
    {
        // Test rooms ignore server monster pushes, moves, accelerations, hurts, deaths and
        // disappearances.
        if (GlobalMono.GetInstance().IsTestRoom)
        {
            return;
        }
        Monster mon = GenMonster(msg.InsId, msg.Id, msg.Path, msg.FastTime);
        if (mon != null)
        {
            mon.cliWayPoint = msg.WpId;
            // A speed of zero or less keeps the template velocity that GenMonster set.
            if (msg.Speed > 0)
            {
                mon.speed = msg.Speed;
            }
            mon.InitData();
            GlobalFunctions.Log("[push_monster] ins_id:" + msg.InsId + " wp:" + msg.WpId);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterMove(S2C10216 msg)
    {
        if (GlobalMono.GetInstance().IsTestRoom)
        {
            return;
        }
        int insId = msg.InsId;
        int wp_id = msg.WpId;
        MonsterMove(insId, wp_id);
        GlobalFunctions.Log("[monster_move] ins_id:" + insId + " wp:" + wp_id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterAccelerate(S2C10217 msg)
    {
        if (GlobalMono.GetInstance().IsTestRoom)
            return;
        if (MonsterAccelerate(msg.InsId, msg.FastTime))
            GlobalFunctions.Log("[monster_accelerate] acc->fast_time2:" + msg.FastTime);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterHurt(S2C10218 msg)
    {
        if (GlobalMono.GetInstance().IsTestRoom)
            return;
        List<int> insIds = msg.InsId;
        float x = msg.X;
        float y = msg.Y;
        float z = msg.Z;
        float life = msg.W;
        // All listed monsters get the same hit position and the same life value.
        foreach (int insId in insIds)
        {
            Vector3 pos = new Vector3();

            pos.x = x;
            pos.y = y;
            pos.z = z;
            MonsterHurt(insId, pos, life);
            GlobalFunctions.Log("[monster_accelerate]ins_id:" + insId + " life:" + life);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterDie(S2C10219 msg)
    {
        if (GlobalMono.GetInstance().IsTestRoom)
            return;
        int userId = msg.Uin;
        int insId = msg.InsId;
        int type = msg.Type;
        int value = msg.Value;
        int diamond = msg.Diamond;
        MonsterDie(type, value, diamond, userId, insId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterDisappear(S2C10220 msg)
    {
        int insId = msg.InsId;
        if (GlobalMono.GetInstance().IsTestRoom)
            return;
        MonsterDisappear(insId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynMonsterClear(S2C10221 msg)
    {
        // Unlike the other monster messages, this one is also handled in test rooms.
        MonsterClear();
    }

    /// <summary>
    /// 感应炸弹连接
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LinkBombHandler(S2C10229 msg)
    {
        // Without the source monster the whole chain is dropped, including its death.
        Monster source = GetMonster(msg.InsId);
        if (source == null)
        {
            Debug.LogError("闪电链主怪物找不到, id =" + msg.InsId);
            return;
        }
        List<Monster> monsters = new List<Monster>(msg.Monsters.Count);

        // Target ids that no longer exist are logged and skipped, so the chain runs on whichever
        // targets remain.
        foreach (int insId in msg.Monsters)
        {
            Monster mon = GetMonster(insId);
            if (mon == null)
            {
                Debug.LogError("闪电链效果中，怪物找不到, id = " + insId);
                continue;
            }
            monsters.Add(mon);
        }

        AudioMgr.GetInstance().PlaySound("thunder");

        // The effect runs only when at least one target was found, but the source dies in either
        // case.
        if (monsters.Count >= 1)
            source.LinkBombEff(monsters, msg.Uin);

        source.Die(msg.Type, msg.Value, msg.Diamond, msg.Uin);
    }

    /// <summary>
    /// 感应炸弹爆炸
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BombHandler(S2C10228 msg)
    {
        //爆炸
        MonsterDie(msg.Type, msg.Value, msg.Diamond, msg.Uin, msg.InsId, false);
        //炸到的怪物
        foreach (int insId in msg.Monsters)
        {
            // Each monster hit by the blast dies with the fixed arguments 1, 5 and 0 and no score
            // popup; the exploding monster itself uses the message's values.
            MonsterDie(1, 5, 0, msg.Uin, insId, false);
        }

    }


    /// <summary>
    ///  BOSS激活状态，不用发
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynBossActive(S2C10222 msg)
    {
        Monster mon = Battle.GetInstance().GetBoss();
        // The task type decides how the state is applied; for types 3, 5 and 7 nothing happens
        // when there is no boss.
        int type = CurTaskData.data.type;
        switch (type)
        {
            case 3:
                if (mon == null)
                    break;
                int state = msg.State;

                // State 1 shows the child object at the fixed path and any other state hides it;
                // Find returning null would throw here.
                if (state == 1)
                {
                    mon.transform.Find("Bone001/Bone002/Denglongyu_tx").gameObject.SetActive(true);
                }
                else
                {
                    mon.transform.Find("Bone001/Bone002/Denglongyu_tx").gameObject.SetActive(false);
                }
                break;
            case 5:
                if (mon == null)
                    break;
                // Clearing sinkHind also stops MonsterClear from removing this boss as a hidden
                // SizeType -1 monster.
                mon.sinkHind = false;
                mon.gameObject.SetActive(true);
                mon.shadow.gameObject.SetActive(true);
                ParticleSystemMgr.GetInstance().GenParticleSystem("boss_zhangyu_shuihua", mon.transform.position, Quaternion.identity, true);
                break;
            case 7:
                if (mon == null)
                    break;
                // State 1 closes the shield; any other value opens it.
                if (msg.State == 1)
                    mon.ShieldClose();
                else
                    mon.ShieldOpen();
                break;
            default:
                // Type 15 tasks bind the message's monster to the boss; any other type that has no
                // case here is ignored.
                if (type == 15)
                    BossBindMonster(msg.InsId);
                break;
        }
    }

    /// <summary>
    /// 推送事件
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynPushEvent(S2C10224 msg)
    {
        int event_id = msg.EventId;
        // Every pushed event loads through EventMgr and plays a warning sound.
        EventMgr.GetInstance().LoadEvent(event_id);
        AudioMgr.GetInstance().PlaySound("warning");
        GlobalFunctions.Log("[push_event] event_id:" + event_id);
    }

    /// <summary>
    /// 事件结束
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SynEventFinish(S2C10225 msg)
    {
        List<UserEventRankData> rankList = msg.UserList;
        // A non-empty ranking is handled as a success and an empty one as a loss.
        if (rankList.Count > 0)
        {
            AwardInfo[] infos = new AwardInfo[5];
            int uin;
            for (int i = 0; i < rankList.Count; i++)
            {
                UserEventRankData data = rankList[i];
                uin = data.Uin;
                int pos = Battle.GetInstance().GetHeroPosId(uin);
                // Positions are mirrored for this client's view, and position 0 is skipped. Only
                // slots 1 to 4 of the five-element array are filled: a hero at mirrored position 2
                // fills infos[2].
                pos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(pos);
                if (pos == 0)
                    continue;
                infos[pos] = new AwardInfo();
                infos[pos].user_id = uin;
                // The same server value is written to both the gold and medal fields.
                infos[pos].gold = infos[pos].medal = data.UserGold;
                infos[pos].rank_point = data.RankPoint;
            }

            TaskController.GetInstance().LoadResult(1, infos);
            TaskController.GetInstance().taskContent.ShowBossTalk2();
            AudioMgr.GetInstance().PlaySound("guoguan");
            // CurTaskData.data.id is passed to the daily task counter as it is.
            DailyMgr.GetInstance().TaskExec(2, CurTaskData.data.id);
        }
        else
        {
            UIMgr.LoadUI(UIMgr.UiLost);
            AudioMgr.GetInstance().PlaySound("shibai");
            // On a loss the task is cleared after the lost UI is loaded.
            TaskController.GetInstance().ClearTask();
        }
    }


    /// <summary>
    /// 发射子弹
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShootHandler(S2C10200 msg)
    {
        int userId, insId;
        userId = msg.Uin;
        Hero hero;
        Vector3 pos;
        // Shots fired by the local player are already shown locally, so only other players' shots
        // are replayed.
        if (userId == GameMgr.userID)
        {
            return;
        }
        hero = MonSingleton<Battle>.Inst.GetOtherHero(userId);
        if (hero == null)
        {
            Debug.LogError("找不到英雄, userid=" + userId);
            return;
        }
        // Only x and z come from the message; y stays 0.
        pos = new Vector3();
        pos.x = msg.X;
        pos.z = msg.Z;
        if (Core.Singleton<GlobalClient>.Inst.IsMirror())
        {
            // In a mirrored view the other side of the table is flipped, so z changes sign.
            pos.z = pos.z * -1;
        }

        // The instance id that Shoot outputs is not used here.
        hero.Shoot(pos, out insId);
    }

    /// <summary>
    /// 战斗初始数据
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RevBattleDataHandler(S2C10203 msg)
    {
        // Logs the change in gold and gem between the client's cached values and the server's
        // values before InitBattle replaces the battle state.
        Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.UpdateCoin("战斗重获数据", "金币", GameMgr.gold, msg.UserGold, GameMgr.curRoom.ToString());
        Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.UpdateCoin("战斗重获数据", "奖章", GameMgr.gem, msg.Gem, GameMgr.curRoom.ToString());
        Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.UpdateUserLevel(GameMgr.rank, msg.Rank);
        MonSingleton<Battle>.Inst.InitBattle(msg);
    }

    /// <summary>
    /// 主动技能被触发
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TriggerSkillHandler(S2C10227 msg)
    {
        // GetHero is used, unlike the own-player check in ShootHandler, so the local hero's skill
        // is triggered as well.
        Hero hero = Battle.GetInstance().GetHero(msg.Uin);
        if (hero != null)
        {
            hero.TriggerSkill();
        }
        GlobalFunctions.Log("trigger_skill");
    }

    /// <summary>
    /// 接收到消息
    /// </summary>
    /// <param name="msg"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RecvEmotionHandler(S2C10103 msg)
    {
        int insId = msg.Uin;
        int emotionId = msg.Id;
        int pos = Battle.GetInstance().GetHeroPosId(insId);
        // The mirrored position is 1-based, so a hero at position 1 uses expressioncontent[0]. A
        // position below 1 would index outside the array.
        pos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(pos);
        Endless_UI.GetInstance().expressioncontent[pos - 1].gameObject.SetActive(true);
        Endless_UI.GetInstance().expressioncontent[pos - 1].transform.GetComponentInChildren<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetEmotionData(emotionId).content;
        // Sets a three-unit display time for this seat's emotion in emotionContentTime.
        Endless_UI.GetInstance().emotionContentTime[pos - 1] = 3;
        AudioMgr.GetInstance().PlaySound(Core.Singleton<DataMgr>.Inst.GetEmotionData(emotionId).audio);
    }
    #endregion


}
