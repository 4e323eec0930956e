/*
 * Runs one battle scene as a per-scene singleton. Start reads the current room config, plays its
 * audio, creates the scene, finds the two cameras, and starts the battle at once in offline mode;
 * otherwise it waits for a later EnterBattleInit or InitBattle call. Each frame Update counts down
 * the lockout, bomb and skill timers and, while attacking is allowed, calls Attack, which aims the
 * local hero, charges gold for each shot and reports the shot to the server in mode 1. The local
 * hero lives in heroObj and remote players' heroes in otherHeroObj, both built from prefabs and
 * placed by mirrored seat id. Monster lookups and removal go through CurBattleMgr, chosen by
 * GameMgr.curMode.
 */
using Core;
using Data;
using Data.CfgData.Dao;
using Data.Model.Battle;
using DG.Tweening;
using Game;
using Game.Battle;
using Managers;
using Module;
using Module.Battle;
using Module.Battle.Enums;
using Module.Hint;
using Module.Item.Enum;
using Module.RoleInfo;
using Module.Statistics;
using Protocol;
using Protocol.Battle;
using Protocol.Common;
using Protocol.Room;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Battle : MonSingleton<Battle>
{

    private static Battle instance;
    /// <summary>
    /// Set only in mode 3 (a BombMgr) by EnterBattleInit. CurBattleMgr returns it for every mode
    /// other than 1 and 2, so it is null unless mode 3 was initialised.
    /// </summary>
    private IBattleMgr mDefBattleMgr;
    /// <summary>
    /// Assigned in Awake from AppCache.BattleCache. InitBattleByModeA and InitBattle read the enter
    /// message and RunTime from it, so Awake must run before either of them.
    /// </summary>
    private BattleCache mCache;
    /// <summary>
    /// Created lazily by HitTestAllMon, reused on every later call and left inactive between calls.
    /// </summary>
    private SphereCollider mSkillCollider;

    public Transform bossMissile;
    /// <summary>
    /// Both cameras are found by tag in Start. Attack maps auto-aim targets from feijiCamera screen
    /// space into heroCamera world space, so the scene prefab must contain both tags.
    /// </summary>
    public Camera heroCamera;
    public Camera feijiCamera;

    public GameObject heroObj;
    /// <summary>
    /// Remote players' hero objects. Entries are removed by index through GetOtherHero's out index,
    /// and GetBattleHeroCount adds one to this count for the local hero.
    /// </summary>
    public List<GameObject> otherHeroObj = new List<GameObject>();

    /// <summary>
    /// Grows by frame time only while GameMgr.offlineMode is set.
    /// </summary>
    public float curOnlineTime = 0;
    public bool hasOcean;
    /// <summary>
    /// Counts frames. Update spawns one fish prefab under fish when the count passes 600 and then
    /// resets it, so with hasOcean a fish appears every 601 frames.
    /// </summary>
    public int fishFrame;
    public Transform fish;

    public int testMonsterID;

    /// <summary>
    /// Seconds left in an attack lockout. When Update counts it down to zero, it sets
    /// GameMgr.canAttack again and stops the scorpion particles on TopCamera.
    /// </summary>
    public float cantAttackTime;
    /// <summary>
    /// Passed by ref to Hero.Attak. Update lowers it every frame in every mode, so it can go below
    /// zero.
    /// </summary>
    public float skillCd;
    /// <summary>
    /// Used only in mode 2: Update lowers it while it is positive, and after a successful shot
    /// Attack calls LocalTriggerSkill once it is at or below zero, passing it by ref.
    /// </summary>
    public float localTriggerSkillCD;
    /// <summary>
    /// Set to 1 while an offline game is paused, so the first frame after the pause is skipped
    /// before timers and attacks resume.
    /// </summary>
    int atkDelay;
    /// <summary>
    /// Countdown to the bomb. doBomb fires the explosion particle once, when less than 0.2 s
    /// remain. Only the client whose userID equals bombOwner resolves the kills when it reaches
    /// zero.
    /// </summary>
    public float bombTime;
    public bool doBomb;
    public int bombOwner;
    /// <summary>
    /// The aim point, kept across frames. EnterBattleInit seeds it one unit in front of the muzzle;
    /// Attack overwrites it only on a held-button ray hit or from an auto target, so otherwise the
    /// hero keeps pointing at the last point.
    /// </summary>
    private Vector3 targetPos;

    public bool ApplePayDontPause = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Battle GetInstance()
    {
        return MonSingleton<Battle>.Inst;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        IsExist(true, true);
        // The fish spawner and atkDelay count frames, not seconds, so their real timing depends on
        // this frame rate.
        Application.targetFrameRate = GlobalConstants.FPS;
        mCache = AppCache.BattleCache;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // 场景
        RoomListData roomVo = Singleton<RoomListDao>.Inst.GetCurRoom();

        // Without a room config Start stops here, so the cameras are not looked up and heroObj
        // stays null, which makes Update return straight away every frame.
        if (roomVo == null)
        {
            Debug.LogError("当前房间的配置不存在: " + GameMgr.curRoom);
            return;
        }

        // 背景音乐
        string str = roomVo.audio;
        // The audio field is separated by ';'. The first entry plays as music and the rest as
        // sounds, e.g. "a;b;c" gives music a and sounds b and c.
        string[] strs = str.Split(';');
        for (int i = 0; i < strs.Length; i++)
        {
            if (i == 0)
            {
                AudioMgr.GetInstance().PlayMusic(strs[i], true, true);
            }
            else
            {
                AudioMgr.GetInstance().PlaySound(strs[i], true, true);
            }

        }
        // 场景
        string sceneName = roomVo.scene;
        // The scene prefab is loaded by the room's scene name; the instance is not kept.
        GameObject scene = Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Changjing/" + sceneName, false)) as GameObject;

        hasOcean = false;

        // These lookups need objects tagged heroCamera and feijiCamera in the scene just created;
        // FindGameObjectWithTag returns null otherwise.
        heroCamera = GameObject.FindGameObjectWithTag("heroCamera").GetComponent<Camera>();
        feijiCamera = GameObject.FindGameObjectWithTag("feijiCamera").GetComponent<Camera>();

        // These global flags are reset so Update starts attacking as soon as a hero exists.
        GameMgr.canAttack = true;
        GameMgr.stopGame = false;

        if (hasOcean)
            fish = GameObject.Find("Fish").transform;

        // 加载静态数据
        Singleton<DataMgr>.Inst.LoadWayPointsData();

        AppCache.BattleCache.Self.ShootCount = 0;

        // 离线模式(故事、炸弹)没有进房消息，直接初始化
        if (GameMgr.offlineMode)
        {
            // Online modes get no initialisation here; it happens when EnterBattleInit or
            // InitBattle is called later.
            EnterBattleInit();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnterBattleInit()
    {
        // The code after the switch needs heroObj, and only the three handled modes load a hero.
        switch (GameMgr.curMode)
        {
            // 无限
            case 1:
                // Mode 1 builds the battle from the enter message held in mCache.
                InitBattleByModeA();
                break;

            // 故事
            case 2:
                Camera.main.gameObject.AddComponent<StoryMgr>();
                // 初始化关卡控制类
                Camera.main.gameObject.AddComponent<StoryStage>();
                // 初始化特殊事件管理类
                Camera.main.gameObject.AddComponent<EventMgr>();
                UIMgr.LoadUI(UIMgr.UiBattleStory, false, false);
                // 加载英雄
                this.LoadHero(GameMgr.curHero);
                break;
            case 3:
                // Kept in mDefBattleMgr because CurBattleMgr has no singleton path for this mode.
                mDefBattleMgr = Camera.main.gameObject.AddComponent<BombMgr>();
                UIMgr.LoadUI(UIMgr.UiBattleStory, false, false);
                // 加载英雄
                this.LoadHero(GameMgr.curHero);
                break;
            default:
                break;
        }

        // The aim point is seeded one unit along the muzzle's forward, so LookAt keeps the
        // muzzle's current heading.
        Transform paokou = heroObj.transform.FindChild("paokou");
        targetPos = paokou.position + paokou.forward;
        paokou.LookAt(targetPos);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (heroObj == null)
        {
            return;
        }

        // 离线处理
        if (GameMgr.offlineMode)
        {
            curOnlineTime += Time.deltaTime;
        }

        // 暂停
        if (GameMgr.stopGame && GameMgr.offlineMode)
        {
            atkDelay = 1;
            return;
        }

        // Uses up exactly the one frame set during the pause.
        if (atkDelay > 0)
        {
            atkDelay--;
            return;
        }

        // 倒计时
        if (cantAttackTime > 0)
        {
            cantAttackTime -= Time.deltaTime;
            if (cantAttackTime <= 0)
            {
                cantAttackTime = 0;
                GameMgr.canAttack = true;
                TopCamera.GetInstance().StopScorpionPs();
            }
        }

        if (hasOcean)
        {
            fishFrame++;
            if (fishFrame > 600)
            {
                fishFrame = 0;
                GameObject a = Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/yu_1", false)) as GameObject;
                a.transform.parent = fish;
            }
        }

        // Example: with bombTime at 1.0 and doBomb set, the particle spawns on the first frame
        // below 0.2 s, and the kills run on the frame where it reaches zero or less.
        if (bombTime > 0)
        {
            bombTime -= Time.deltaTime;
            if (doBomb && bombTime < 0.2f)
            {
                doBomb = false;
                ParticleSystemMgr.GetInstance().GenParticleSystem("feijizha", new Vector3(-1, 10, -1), Quaternion.Euler(90, 0, 0), true, 0);
            }
            else if (bombTime <= 0)
            {
                bombTime = 0;

                if (GameMgr.userID == bombOwner)
                {
                    bombOwner = 0;
                    if (GameMgr.curMode == 1)
                    {
                        List<Monster> monsters = MonSingleton<EndlessMgr>.Inst.allMonsters;
                        for (int i = 0; i < monsters.Count; i++)
                        {
                            Monster mon = monsters[i];
                            // Each enemy whose SizeType is not -1 has an 80% chance to be killed.
                            if (mon.enemy && mon.data.SizeType != -1 && Random.value < 0.8f)
                            {
                                // Mode 1 sends the kill to the server by instance id, while mode 2
                                // below kills the monster locally through Die.
                                GlobalClient.Inst.Kill(mon.insID);
                            }
                        }
                    }
                    else if (GameMgr.curMode == 2)
                    {
                        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; i++)
                        {
                            Monster mon = StoryMgr.GetInstance().allMonsters[i];
                            if (mon.enemy && mon.data.SizeType != -1 && Random.value < 0.8f)
                            {
                                mon.Die(0, 0, 0, GameMgr.userID, true);
                            }
                        }
                    }
                }
            }
        }

        skillCd -= Time.deltaTime;

        if (GameMgr.curMode == 2 && localTriggerSkillCD > 0f)
        {
            localTriggerSkillCD -= Time.deltaTime;
        }

        // Attack runs every frame while attacking is allowed; whether a shot fires is decided
        // inside it.
        if (GameMgr.canAttack)
        {
            Attack(false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Attack(bool direct = false)
    {
        // Read once so that a held button over UI does not move the aim point.
        bool onUi = UIMgr.IsOnUi;
        Hero hero = heroObj.GetComponent<Hero>();
        bool manual = true;
        // manual starts true and is passed by ref with skillCd. When Attak leaves it false, the
        // aim comes from hero.target instead of the mouse.
        bool canShoot = hero.Attak(ref skillCd, ref manual);
        bool hasTarget = false;

        if (manual)
        {
            Ray ray = heroCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The ray is limited to 50 units and the Raycast layer. A hit sets hasTarget even
            // without a click, but the aim point moves only while the left button is held off the
            // UI.
            if (Physics.Raycast(ray, out hit, 50f, 1 << LayerMask.NameToLayer("Raycast")))
            {
                hasTarget = true;
                if (!onUi && Input.GetMouseButton(0))
                {
                    targetPos = hit.point;
                }
            }
        }
        else if (hero.target != null)
        {
            hasTarget = true;
            // The target sits in feijiCamera's view, so its screen point is turned back into a
            // world point through heroCamera, and y is set to the hero's height so the aim stays
            // level.
            Vector3 screenPos = feijiCamera.WorldToScreenPoint(hero.target.transform.position);
            Vector3 worldPos = heroCamera.ScreenToWorldPoint(screenPos);
            worldPos.y = hero.transform.position.y;
            targetPos = worldPos;
        }

        // The hero turns before the shoot checks, so it keeps tracking the aim during cooldown or
        // when out of gold.
        hero.PointAt(targetPos);

        if (!canShoot)
        {
            return;
        }

        // The cost is the current skill's cost and doubles under a DeCoinPer buff, e.g. 10 becomes
        // 20.
        int gold = hero.skillData[hero.curState].cost;
        Buff deCoinBuff = hero.FindBuffByType(BuffType.DeCoinPer);
        if (deCoinBuff != null)
        {
            gold *= 2;
        }

        // When gold cannot cover the shot, the hero switches to a level whose cost fits and skips
        // this frame. If no level fits, auto fire is turned off, the shortage panel shows and the
        // target is cleared.
        if (GameMgr.gold - gold < 0)
        {
            int lv = GetRightLv(hero.curState, GameMgr.gold);
            if (lv > -1)
            {
                MonSingleton<UserModule>.Inst.ChangeHero(GameMgr.CurHeroType, lv);
                return;
            }

            MonSingleton<BattleModule>.Inst.SetAutoFire(false);
            MonSingleton<HintModule>.Inst.ShowGoldShortageTipsPanel(CoinType.Gold);
            hero.target = null;
            return;
        }

        if (!hasTarget)
        {
            return;
        }

        // z is kept no smaller than the hero's own z.
        targetPos.z = Mathf.Max(targetPos.z, heroObj.transform.position.z);

        int bulletId;
        // Gold is deducted only after Shoot reports that a bullet was made.
        if (!hero.Shoot(targetPos, out bulletId, false))
        {
            return;
        }

        int oldGold = GameMgr.gold;
        GameMgr.gold -= gold;
        // The change is logged with the gold before and after and the room id.
        MonSingleton<StatisticsModule>.Inst.UpdateCoin("开炮消耗", "金币", oldGold, GameMgr.gold, GameMgr.curRoom.ToString());

        if (GameMgr.curMode == 1)
        {
            // Mode 1 reports the shot to the server and advances daily task 4 by the gold spent.
            GlobalClient.Inst.Shoot(targetPos, bulletId);
            DailyMgr.GetInstance().TaskExec(4, gold);
        }
        else if (GameMgr.curMode == 2)
        {
            if (localTriggerSkillCD <= 0f)
            {
                hero.LocalTriggerSkill(ref localTriggerSkillCD);
            }
        }
    }

    // 返回最合适的等级
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetRightLv(int state, int gold)
    {
        DataMgr mgr = Singleton<DataMgr>.Inst;
        RoomListData roomVo = Singleton<RoomListDao>.Inst.GetCfg(GameMgr.curRoom);
        int lv;
        int id;
        HeroData hero;
        
        // The search runs from the end of HeroLvMap back to the start and returns the first level
        // whose skill cost fits. Example: map {1,2,3} with costs 10, 20, 50 and gold 25 skips 3
        // and returns level 2; an empty map or no fit gives -1.
        for (lv = roomVo.HeroLvMap.Length - 1; lv > -1; lv--)
        {
            // 找英雄，找到英雄的技能数据判断消耗，如果两个技能都达不到要求则继续寻找下一个英雄依次顺序下去
            id = GameMgr.GetHeroIdByParam(GameMgr.CurHeroType, roomVo.HeroLvMap[lv]);
            hero = mgr.GetHeroData(id);
            if (hero == null) continue;

            int skill = hero.skill2;
            // State 0 uses skill1 and any other state uses skill2, matching the state the shot was
            // priced in.
            if (state == 0) skill = hero.skill1;
            SkillData skd = mgr.GetSkillData(skill);
            if (skd == null) continue;
            if (skd.cost > gold) continue;

            return roomVo.HeroLvMap[lv];
        }

        return -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetHeroBulletRate()
    {
        DataMgr mgr = Singleton<DataMgr>.Inst;
        // Always uses skill1 of the current type and level, whatever state the hero is in.
        int id = GameMgr.GetHeroIdByParam(GameMgr.CurHeroType, GameMgr.CurHeroLv);
        HeroData hero = mgr.GetHeroData(id);
        SkillData skd = mgr.GetSkillData(hero.skill1);
        return skd.cost;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transform GetChildFromAllChild(Transform pt, string name)
    {
        //遍历所有子物体
        for (int i = 0; i < pt.childCount; i++)
        {
            // The search is depth-first: each child's whole subtree is checked before the next
            // sibling, and pt itself is never compared.
            Transform child = pt.GetChild(i);

            // 1 与其子物体一致
            if (child.name == name)
            {
                return child;
            }

            // 2子物体中的一个
            Transform res = GetChildFromAllChild(child, name);
            if (res != null)
            {
                return res;
            }
        }

        //3没有找到
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadHeroByLv(int lv)
    {
        // The level is turned into a hero id using the current hero type.
        int id = GameMgr.GetHeroIdByParam(GameMgr.CurHeroType, lv);
        LoadHero(id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadHero(int id)
    {
        // curHero is assigned before the prefab loads, so it already holds id if the early return
        // below is taken.
        GameMgr.curHero = id;

        string path = "Prefabs/Model/Character/" + Singleton<DataMgr>.Inst.GetHeroModelName(id);
        Object o = ResMgr.GetInstance().Load(path, false);

        if (o == null)
        {
            return;
        }

        Hero lastHero = null;
        // -1 means no second skill to carry over. Otherwise the old buff's time is saved before
        // the old hero is destroyed and passed to TriggerSkill at the end.
        float skillTime = -1f;

        // 如果已有英雄，移除
        if (heroObj != null)
        {
            lastHero = heroObj.GetComponent<Hero>();
            if (lastHero.secondSkillBuff != null)
            {
                skillTime = lastHero.secondSkillBuff.time;
            }
            // ClearRubbish runs on the old hero before its object is destroyed.
            lastHero.ClearRubbish();
            Destroy(heroObj);
        }

        // 创建
        heroObj = Instantiate(o) as GameObject;
        GlobalFunctions.SetLayer(heroObj, LayerMask.NameToLayer("Hero"));

        // 初始化脚本
        Hero hero = heroObj.AddComponent<Hero>();
        hero.heroID = id;
        hero.userID = GameMgr.userID;
        hero.InitData();

        // Target, aim particle and buffs move to the new hero; buffs is the same list object. The
        // particle lists are swapped, so the old hero ends up holding the new hero's list.
        if (lastHero != null)
        {
            hero.LastTarget = lastHero.LastTarget;
            hero.LastTargetId = lastHero.LastTargetId;
            hero.SetTarget(lastHero.target, heroCamera, feijiCamera);
            hero.aimParticle = lastHero.aimParticle;
            hero.buffs = lastHero.buffs;

            List<GameObject> particles = hero.buffParticles;
            hero.buffParticles = lastHero.buffParticles;
            lastHero.buffParticles = particles;

            // The muzzle rotation is copied so the aim does not snap back on a switch.
            hero.transform.FindChild("paokou").rotation = lastHero.transform.FindChild("paokou").rotation;
        }

        // 更新位置
        if (GameMgr.curMode == 1)
        {
            // Mode 1 places the hero at the mirrored seat of the server seat id; other modes use
            // seat 0.
            int pos = GlobalClient.Inst.GetMirrorPos(GlobalClient.Inst.posID);
            hero.pos_id = pos;
            UpdateHeroPos(heroObj, pos);
        }
        else
        {
            UpdateHeroPos(heroObj, 0);
        }

        if (skillTime > 0f)
        {
            hero.TriggerSkill(skillTime);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool LoadOtherHero(OtherUserInfo info, List<BuffInfo> buffs = null)
    {
        string path = "Prefabs/Model/Character/" + Singleton<DataMgr>.Inst.GetHeroModelName(info.hero_id);
        Object o = ResMgr.GetInstance().Load(path, false);

        if (o == null)
        {
            Debug.LogError("load res error:" + path);
            return false;
        }

        GameObject obj = Instantiate(o) as GameObject;
        GlobalFunctions.SetLayer(obj, LayerMask.NameToLayer("Hero"));

        Hero hero = obj.AddComponent<Hero>();
        hero.heroID = info.hero_id;
        hero.userID = info.user_id;
        hero.InitData();

        otherHeroObj.Add(obj);

        // Seats are mirrored so each client sees its own layout, and seats above 2 are turned
        // round to face the other side.
        int pos = GlobalClient.Inst.GetMirrorPos(info.pos_id);
        hero.pos_id = pos;
        UpdateHeroPos(obj, pos);

        // 镜像
        if (pos > 2)
        {
            obj.transform.forward *= -1;
        }

        // Buffs are applied only when given; CliChangeHero passes null.
        if (null != buffs)
        {
            hero.AddBuffsByInfos(buffs);
        }

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateVipBadge(int userVip, int posId, bool hero = false)
    {
        // Levels of 0 or less show no badge.
        if (userVip <= 0) return;

        string path = string.Empty;

        // Levels below 10 are padded to two digits, e.g. 5 gives VIPbadge05 and 12 gives
        // VIPbadge12.
        if (userVip < 10)
        { // 少于10级
            path = "Prefabs/Particle/VIPbadge0" + userVip;
        }
        else
        {
            path = "Prefabs/Particle/VIPbadge" + userVip;
        }

        Object o = ResMgr.GetInstance().Load(path, false);

        if (o == null) return;

        GameObject badge = Instantiate(o) as GameObject;
        badge.transform.parent = MonSingleton<Endless_UI>.Inst.GetVipBadgePos(posId);
        badge.transform.localPosition = Vector3.zero;
        if (!hero)
        {
            // Badges for other players sit 10 units up and the local hero's badge 111 units up.
            // Each badge is scaled to 100 and destroyed after 3 seconds.
            badge.transform.localPosition = new Vector3(0, 10, 0);
        }
        else
        {
            badge.transform.localPosition = new Vector3(0, 111, 0);
        }

        badge.transform.localScale = new Vector3(100, 100, 100);
        Destroy(badge, 3);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateHeroPos(GameObject obj, int pos_id = 0)
    {
        // Seat anchors are children of HeroPos named by seat number. If no child matches, the
        // object keeps its position.
        GameObject paiduis = GameObject.Find("HeroPos");
        for (int i = 0; i < paiduis.transform.childCount; i++)
        {
            Transform pos = paiduis.transform.GetChild(i);
            if (pos.name == pos_id.ToString())
            {
                obj.transform.position = pos.position;
                break;
            }
        }
    }

    // 特殊处理，如果改变的是自己，同Load方法
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CliChangeHero(int userId, int heroId)
    {
        if (userId == GameMgr.userID)
        {
            // Changing to the hero already in use does nothing and returns false.
            if (heroId == GameMgr.curHero)
                return false;

            AudioMgr.GetInstance().PlaySound("effect_switch_battery", false, true);
            LoadHero(heroId);

            // Completes the guide step when the change-hero guide is in progress.
            if (GameMgr.guideChangeHero == 1)
            {
                GameMgr.FinishGuideChangeHero();
            }
            return true;
        }

        int index;
        Hero hero = GetOtherHero(userId, out index);
        if (null == hero)
        {
            Debug.LogError("切换炮台时，找不到用户, id=" + userId);
            return false;
        }

        if (hero.heroID == heroId)
        {
            return false;
        }

        // Remote heroes are rebuilt from the stored user info with the new hero id, and no buffs
        // are passed back in.
        Destroy(hero.gameObject);
        otherHeroObj.RemoveAt(index);

        OtherUserInfo info = GlobalClient.Inst.GetOtherUserInfo(userId);
        info.hero_id = heroId;
        LoadOtherHero(info, null);
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Hero GetOtherHero(int userId)
    {
        if (otherHeroObj == null)
        {
            return null;
        }

        int count = otherHeroObj.Count;
        GameObject heroObj;
        Hero hero;
        // A linear search that skips null entries and returns the first hero with that user id.
        for (int i = 0; i < count; i++)
        {
            heroObj = otherHeroObj[i];
            if (null != heroObj)
            {
                hero = heroObj.GetComponent<Hero>();

                if (hero.userID == userId)
                {
                    return hero;
                }
            }
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Hero GetOtherHero(int userId, out int index)
    {
        // index stays -1 when nothing matches; callers use it with RemoveAt.
        index = -1;
        if (otherHeroObj == null)
        {
            return null;
        }

        int count = otherHeroObj.Count;
        GameObject heroObj;
        Hero hero;
        for (int i = 0; i < count; i++)
        {
            heroObj = otherHeroObj[i];
            if (null != heroObj)
            {
                hero = heroObj.GetComponent<Hero>();
                if (hero.userID == userId)
                {
                    index = i;
                    return hero;
                }
            }
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Hero GetHero(int userId)
    {
        if (GameMgr.userID == userId)
        {
            return heroObj.GetComponent<Hero>();
        }
        else
        {
            return GetOtherHero(userId);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsHeroExist(int userID)
    {
        bool b = false;

        // Other players are checked in GlobalClient's user info, not in otherHeroObj, so this can
        // be true before their hero object is loaded.
        if (GameMgr.userID == userID)
        { // 自己的英雄
            b = true;
        }
        else if (GlobalClient.Inst.GetOtherUserInfo(userID) != null)
        { // 其他用户的英雄
            b = true;
        }

        return b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DestroyOtherHero(int userID)
    {
        int index;
        Hero hero = GetOtherHero(userID, out index);
        if (null != hero)
        {
            // The list entry is removed at the same time its object is destroyed, so indexes stay
            // in step with the scene.
            otherHeroObj.RemoveAt(index);
            UnityEngine.Object.Destroy(hero.gameObject);
        }
    }

    //获取当前战场人数
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetBattleHeroCount()
    {
        return otherHeroObj.Count + 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DestroyOtherHero()
    {
        if (null == otherHeroObj)
        {
            return;
        }

        for (int i = 0; i < otherHeroObj.Count; i++)
        {
            Destroy(otherHeroObj[i]);
        }

        // The list is cleared after every object is destroyed.
        otherHeroObj.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadServerMonsters(MonsterInfo info)
    {
        // Test rooms skip server monsters.
        if (GlobalMono.GetInstance().IsTestRoom)
        {
            return;
        }

        Monster mon = EndlessMgr.GetInstance().GenMonster(info.ins_id, info.id, info.path, 0f);
        if (mon == null)
        {
            return;
        }

        mon.cliWayPoint = info.wp_id;
        // The server time is offset by the client's entry RunTime.
        mon.cliTime = info.time + AppCache.BattleCache.EnterBattleVo.RunTime;
        mon.cliState = info.state;
        mon.life = 1;

        // The server speed is used only when positive; otherwise the speed from GenMonster stays.
        if (info.Speed > 0)
        {
            mon.speed = info.Speed;
        }

        // InitData runs after every field above is set.
        mon.InitData();
    }

    public IBattleMgr CurBattleMgr
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Mode 2 maps to StoryMgr and mode 1 to EndlessMgr; any other mode returns
            // mDefBattleMgr, which may be null.
            int mode = GameMgr.curMode;
            if (mode == 2)
            {
                return Core.MonSingleton<StoryMgr>.Inst;
            }
            else if (mode == 1)
            {
                return Core.MonSingleton<EndlessMgr>.Inst;
            }
            return mDefBattleMgr;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnApplicationQuit()
    {
        NetMgr.Inst.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnApplicationPause(bool paused)
    {
    }

    #region Show Gold

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowAddNum(int user_id, int num, int times, string bossNameSprite, bool haveParticle = true)
    {
        // 自己获得的金额
        if (GameMgr.offlineMode && times > 0)
        {
            GameMgr.gold += num;
            // 击杀计数
            GameMgr.allGetGold += num;
        }

        int posId = GetHeroPosId(user_id);
        // Seat 0 means the user is unknown, so nothing is shown.
        if (posId == 0)
        {
            return;
        }
        // Seats count from 1, so the label arrays use posId - 1 after mirroring.
        posId = GlobalClient.Inst.GetMirrorPos(posId);

        GameObject addNumLabel = Endless_UI.GetInstance().addGoldNum[posId - 1].gameObject;
        GameObject bigNumLabel = Endless_UI.GetInstance().bigGoldNum[posId - 1].gameObject;

        string numStr = string.Empty;
        // Below 10000 the number shows as is. Larger ones are shown in units of 10000 followed by
        // "-": 25000 gives "2.5-", 30000 gives "3-" and 12345 gives "1.2-".
        if (num < 10000)
        {
            numStr = string.Concat(string.Empty, num);
        }
        else
        {
            string wanStr = string.Empty;
            if (num % 10000 > 0)
            {
                float rate = ((float)num / 10000);
                wanStr = rate.ToString("#0.0");
            }
            else
            {
                int rate = num / 10000;
                wanStr = rate.ToString();
            }
            numStr = wanStr + "-";
        }

        // Without the particle effect only the small label plays its scale tween, with a '+' in
        // front.
        if (!haveParticle)
        {
            addNumLabel.SetActive(true);
            addNumLabel.GetComponent<TweenScale>().ResetToBeginning();
            addNumLabel.GetComponent<TweenScale>().PlayForward();
            addNumLabel.GetComponent<UILabel>().text = "+" + numStr;
            return;
        }

        // The big display needs a boss name sprite.
        if (string.IsNullOrEmpty(bossNameSprite))
        {
            return;
        }

        bigNumLabel.transform.parent.parent.gameObject.SetActive(true);
        bigNumLabel.GetComponent<UILabel>().text = numStr;

        // times of -1 selects the dianquan icon; any other value selects xiaojinbi.
        if (times == -1)
        {
            bigNumLabel.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "dianquan";
        }
        else
        {
            bigNumLabel.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "xiaojinbi";
        }

        bigNumLabel.transform.parent.parent.FindChild("xingxing").gameObject.SetActive(true);

        bigNumLabel.transform.parent.parent.FindChild("xingxing").GetComponent<TweenScale>().ResetToBeginning();
        bigNumLabel.transform.parent.parent.FindChild("xingxing").GetComponent<TweenScale>().PlayForward();

        if (bossNameSprite != string.Empty)
        {
            bigNumLabel.transform.parent.parent.FindChild("name").GetComponent<UISprite>().spriteName = bossNameSprite;
            bigNumLabel.transform.parent.parent.FindChild("name").GetComponent<UISprite>().gameObject.SetActive(true);
            bigNumLabel.transform.parent.parent.FindChild("name").GetComponent<UISprite>().MakePixelPerfect();

            // The panel is scaled to 1.3 for every name sprite except bossfencheng, which stays at
            // 1.
            if (bossNameSprite != "bossfencheng")
                bigNumLabel.transform.parent.parent.localScale = new Vector3(1.3f, 1.3f, 1);
            else
                bigNumLabel.transform.parent.parent.localScale = new Vector3(1f, 1f, 1);
        }
        else
        {
            bigNumLabel.transform.parent.parent.FindChild("name").GetComponent<UISprite>().gameObject.SetActive(false);
        }

        // 间隔时间，每隔1秒刷新
        Endless_UI.GetInstance().atime[posId - 1] = 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 GetHeroUiPos()
    {
        int posId = GetHeroPosId(GameMgr.userID);
        // Offline GetHeroPosId gives seat 1, which is then mirrored like any online seat.
        posId = GlobalClient.Inst.GetMirrorPos(posId);
        return Endless_UI.GetInstance().addGoldNum[posId - 1].transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 GetHeroPos(int user_id)
    {
        Vector3 gunPoint = Vector3.zero;
        // Offline, the local muzzle is returned whatever user_id is. An unknown remote user gives
        // Vector3.zero.
        if (GameMgr.offlineMode)
        {
            gunPoint = heroObj.transform.FindChild("paokou").position;
        }
        else if (GameMgr.userID == user_id)
        {
            gunPoint = heroObj.transform.FindChild("paokou").position;
        }
        else
        {
            for (int i = 0; i < otherHeroObj.Count; i++)
            {
                Hero other = otherHeroObj[i].GetComponent<Hero>();
                if (other.userID == user_id)
                {
                    gunPoint = other.gameObject.transform.FindChild("paokou").position;
                }
            }
        }
        return gunPoint;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetHeroPosId(int user_id)
    {
        // Offline play has seat 1. Online seats are returned unmirrored, and 0 means not found.
        if (GameMgr.offlineMode)
        {
            return 1;
        }

        if (GameMgr.userID == user_id)
        {
            return GlobalClient.Inst.posID;
        }

        OtherUserInfo other = GlobalClient.Inst.GetOtherUserInfo(user_id);
        if (other != null)
        {
            return other.pos_id;
        }

        return 0;
    }
    #endregion

    // 根据点和半径获取怪物
    // 返回击中的怪物数量
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int HitTestAllMon(Vector3 point, float r, int maxCount, ref Monster[] result)
    {
        if (mSkillCollider == null)
        {
            GameObject tmpGameObj = new UnityEngine.GameObject("mSkillCollider");
            mSkillCollider = tmpGameObj.AddComponent<UnityEngine.SphereCollider>();
        }
        // Never writes past the end of result. Entries at or beyond the returned count keep
        // whatever they held before.
        if (maxCount > result.Length)
        {
            maxCount = result.Length;
        }
        SphereCollider skillCollider = mSkillCollider;
        skillCollider.transform.position = point;
        skillCollider.radius = r;
        skillCollider.gameObject.SetActive(true);

        BoxCollider[] cls;
        int result_count = 0;
        List<Monster> monsAll = Helpers.BattleHelper.GetMonsters();
        int totalMonCount = monsAll.Count;
        // The scan stops once maxCount monsters are found. Dead monsters, monsters with no life
        // and monsters without colliders are skipped.
        for (int i = 0; i < totalMonCount && result_count < maxCount; i++)
        {
            Monster mon = monsAll[i];
            if (mon.isDie) continue;
            if (mon.life <= 0) continue;
            if (mon.ColliderList == null)
            {
                continue;
            }
            if (mon.ColliderList.Length < 1)
            {
                continue;
            }
            cls = mon.ColliderList;
            int cnt2 = cls.Length;

            for (int j = 0; j < cnt2; j++)
            {
                BoxCollider cl = cls[j];
                Bounds boundsSkillCollider = skillCollider.bounds;
                // Bounds are axis-aligned boxes, so the sphere is tested as its bounding cube. A
                // monster counts once when any of its box colliders overlaps.
                if (boundsSkillCollider.Intersects(cl.bounds))
                {
                    result[result_count++] = mon;
                    break;
                }
            }
        }
        // The sphere is switched off again so it stays inactive between calls.
        skillCollider.gameObject.SetActive(false);

        return result_count;

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetBoss()
    {
        return this.GetMonByType(-1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetMonster(int cfgId)
    {
        return CurBattleMgr.GetMonByCfgId(cfgId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Monster GetMonByType(int type)
    {
        return CurBattleMgr.GetMonByType(type);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveMon(Monster mon)
    {
        CurBattleMgr.RemoveMon(mon);
    }

    #region 战场初始化

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitBattleByModeA()
    {
        GlobalClient client = GlobalClient.Inst;
        // The message is copied locally and then cleared in the cache, so it is used only once.
        S2C10102 msg = mCache.EnterBattleVo.EnterMsg;

        // 移除EnterBattle界面上的数据
        mCache.EnterBattleVo.EnterMsg = null;

        GameMgr.gold = msg.UserGold;
        GameMgr.gem = msg.UserGem;
        Data.AppCache.UserCache.Self.Rank = msg.Rank;
        // LoadHero's mode 1 path reads client.posID, so it must be set before LoadHero runs.
        client.posID = msg.PosId;
        client.eventID = msg.EventId;
        client.eventFinish = msg.TaskFinish;
        client.eventTime = msg.EventTime;
        client.myMedal = 0;

        // 初始化任务管理类
        Camera.main.gameObject.AddComponent<TaskController>();
        // 初始化特殊事件管理类
        Camera.main.gameObject.AddComponent<EventMgr>();
        // 初始化子弹管理类
        Camera.main.gameObject.AddComponent<RenderMgr>();
        // 初始化世界管理类
        Camera.main.gameObject.AddComponent<EndlessMgr>();

        UIMgr.LoadUI(UIMgr.UiBattleEndless, false, false);
        LoadHero(GameMgr.curHero);

        int pos = client.GetMirrorPos(client.posID);
        // The badge is placed at the local hero's mirrored seat, with the hero offset.
        UpdateVipBadge(AppCache.VipCache.VipLevel, pos, true);

        InitBattle(msg.OtherUser, msg.Monsters);
    }

    // 玩家通过进入房间的消息重建战场
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitBattle(Protocol.Battle.S2C10203 msg)
    {
        GlobalClient client = GlobalClient.Inst;
        GameMgr.gold = msg.UserGold;
        GameMgr.gem = msg.Gem;
        MonSingleton<UserModule>.Inst.SetRank(msg.Rank);
        client.eventID = msg.EventId;
        client.eventFinish = msg.TaskFinish;
        client.eventTime = msg.EventTime;
        client.myMedal = msg.Medal;

        // Rebuilds from the room message. Unlike the enter path, it does not set the seat or
        // reload the local hero, and it records when the message arrived.
        AppCache.BattleCache.EnterBattleVo.RevTime = UnityEngine.Time.realtimeSinceStartup;

        InitBattle(msg.OtherUser, msg.Monsters);
    }

    // 对战场进行初始化
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitBattle(List<GameUserData> otherUsers, List<NormalMonsterData> monsters)
    {
        GlobalClient client = GlobalClient.Inst;
        // RunTime is in seconds and turned into milliseconds, e.g. 1.25 gives 1250, which is
        // subtracted from every buff's RemainTime.
        int enterUse = Mathf.RoundToInt(mCache.EnterBattleVo.RunTime * 1000);
        List<OtherUserInfo> usersInfo = client.otherUserInfos;
        // The user list is rebuilt from scratch, and a remote hero is loaded for each user.
        usersInfo.Clear();
        for (int i = 0, cnt1 = otherUsers.Count; i < cnt1; i++)
        {
            GameUserData gameUserData = otherUsers[i];
            OtherUserInfo userInfo = new OtherUserInfo();
            userInfo.user_type = gameUserData.Type;
            userInfo.user_id = gameUserData.Uin;
            userInfo.user_name = gameUserData.Name;
            userInfo.user_face = gameUserData.FaceId;
            userInfo.user_gold = gameUserData.UserGold;
            userInfo.user_rank = gameUserData.Rank;
            userInfo.user_vip = gameUserData.VipLev;
            userInfo.hero_id = gameUserData.HeroId;
            userInfo.pos_id = gameUserData.PosId;
            userInfo.medal = gameUserData.Medal;
            usersInfo.Add(userInfo);

            for (int j = gameUserData.Buffs.Count - 1; j > -1; j--)
            {
                gameUserData.Buffs[j].RemainTime -= enterUse;
            }

            LoadOtherHero(userInfo, gameUserData.Buffs);
        }
        //加载战场任务
        Core.MonSingleton<EndlessMgr>.Inst.LoadBattleTask();
        if (monsters.Count > 0)
        {
            for (int i = 0, cnt1 = monsters.Count; i < cnt1; i++)
            {
                NormalMonsterData mData = monsters[i];
                MonsterInfo info = new MonsterInfo();
                info.ins_id = mData.InsId;
                info.id = mData.Id;
                info.path = mData.Path;
                info.wp_id = mData.WpId;
                info.time = mData.Time;
                info.state = mData.State;
                info.Speed = mData.Speed;

                LoadServerMonsters(info);
            }
        }
    }
    #endregion


}
