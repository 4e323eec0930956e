/*
 * Serves game configuration tables from one singleton. Almost every getter first calls its table's
 * Load method, then scans that table's data list linearly and returns the first row matching an id
 * or other key. Item, room list and tips data come from Dao singletons instead. Some getters
 * refill a list the caller passes in. The shared scratch lists strList and btList are cleared and
 * refilled on each call, so they must exist before the first call and hold only the latest result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Code.CfgData.Dao;
using Core;
using Data.CfgData.Dao;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Data.CfgData.CfgFile;

public partial class DataMgr : Singleton<DataMgr>
{
#region 英雄

    public DesiHeroData heroData;
    DesiHero2Data hero2Data;

    /// <summary>
    /// Coroutine that starts a download of the hero asset bundle from the path ParameterMgr reports
    /// and yields until the WWW request finishes; it only waits when run with StartCoroutine.
    /// </summary>
    public IEnumerator LoadHeroData2()
    {
        WWW www = new WWW(ParameterMgr.GetAssetsPath() + "Data/data_hero.assetbundle");
        yield return www;
    }

    /// <summary>
    /// Returns the model name of the first hero row with a matching id, or an empty string when no
    /// row has that id.
    /// </summary>
    public string GetHeroModelName(int id)
    {
        LoadHeroData();
        foreach (HeroData data in heroData.data)
        {
            if (id == data.id)
                return data.modelname;
        }

        return string.Empty;
    }

    /// <summary>
    /// hd is set only on the matching path, so a missing id returns null.
    /// </summary>
    public HeroData GetHeroData(int id)
    {
        HeroData hd = null;
        LoadHeroData();
        for (int i = 0; i < heroData.data.Count; i++)
        {
            if (id == heroData.data[i].id)
                return (hd = heroData.data[i]);
        }

        return hd;
    }

    public Hero2Data GetHero2Data(int id)
    {
        Hero2Data hd = null;
        LoadHero2Data();
        for (int i = 0; i < hero2Data.data.Count; i++)
        {
            if (hero2Data.data[i].id == id)
                return (hd = hero2Data.data[i]);
        }

        return hd;
    }
    /// <summary>
    /// Returns the table's own list, not a copy, so a caller that edits it changes the data every
    /// later lookup sees.
    /// </summary>
    public List<Hero2Data> GetAllHero2Datas()
    {
        LoadHero2Data();
        return hero2Data.data;
    }
#endregion

    DesiDailyData dailyData;

    public DailyData GetDailyData(int id)
    {
        DailyData dd = null;
        LoadDailyData();
        for (int i = 0; i < dailyData.data.Count; i++)
        {
            if (dailyData.data[i].id == id)
                return (dd = dailyData.data[i]);
        }

        return null;
    }

    /// <summary>
    /// Like the other GetAll methods, hands back the loaded list itself.
    /// </summary>
    public List<DailyData> GetAllDailyDatas()
    {
        LoadDailyData();
        return dailyData.data;
    }
#region 任务
    DesiTaskData taskData;

    public TaskData GetTaskData(int id)
    {
        TaskData td = null;
        LoadTaskData();
        for (int i = 0; i < taskData.data.Count; i++)
        {
            if (taskData.data[i].id == id)
                return (td = taskData.data[i]);
        }

        return td;
    }

#endregion
#region 技能台词
    DesiBombContentData bombConData;

    /// <summary>
    /// Clears the caller's list and fills it with every row whose id, integer-divided by
    /// storyIdGap, equals id. With a gap of 1000, ids 3000 to 3999 would all fall in group 3. After
    /// the first match, the first row that does not match ends the scan, so each group's rows must
    /// sit together in the table or later ones are missed. The caller must pass a non-null list.
    /// </summary>
    public void GetBombConData(ref List<BombContentData> datas, int id)
    {
        LoadBombConData();
        datas.Clear();
        bool flag = false;
        for (int i = 0; i < bombConData.data.Count; i++)
        {
            if (bombConData.data[i].id / GlobalConstants.storyIdGap == id)
            {
                flag = true;
                datas.Add(bombConData.data[i]);
            }
            else
            {
                if (flag)
                    break;
            }
        }
    }
#endregion
#region 剧情台词
    DesiStoryContentData storyConData;

    /// <summary>
    /// Same contiguous-group scan as GetBombConData, but rows are grouped by id / insConIdGap, and
    /// ins is the group number.
    /// </summary>
    public void GetStoryConData(ref List<StoryContentData> datas, int ins)
    {
        LoadStoryConData();
        datas.Clear();
        bool flag = false;
        for (int i = 0; i < storyConData.data.Count; i++)
        {
            if (storyConData.data[i].id / GlobalConstants.insConIdGap == ins)
            {
                flag = true;
                datas.Add(storyConData.data[i]);
            }
            else
            {
                if (flag)
                    break;
            }
        }
    }
#endregion


#region 无尽
    DesiEndlessContentData endlessConData;
    /// <summary>
    /// Uses the same grouping by id / insConIdGap and the same early stop after the matching run
    /// ends.
    /// </summary>
    public void GetEndlessConData(ref List<EndlessContentData> datas, int ins)
    {
        LoadEndlessConData();
        datas.Clear();
        bool flag = false;
        for (int i = 0; i < endlessConData.data.Count; i++)
        {
            if (endlessConData.data[i].id / GlobalConstants.insConIdGap == ins)
            {
                flag = true;
                datas.Add(endlessConData.data[i]);
            }
            else
            {
                if (flag)
                    break;
            }
        }
    }
#endregion

#region 无尽波数
    DesiEndlessData endlessData;

    /// <summary>
    /// Unlike the grouped getters, this one never stops early: it collects every row with the given
    /// condition wherever it sits in the table.
    /// </summary>
    public void GetEndlessData(ref List<EndlessData> datas, int condition)
    {
        LoadEndlessData();
        datas.Clear();
        for (int i = 0; i < endlessData.data.Count; i++)
        {
            if (endlessData.data[i].condition == condition)
                datas.Add(endlessData.data[i]);
        }
    }
#endregion

#region 怪物

    public DesiMonsterData monsterData;
    public MonsterData GetMonsterData(int id)
    {
        LoadMonsterData();

        for (int i = 0; i < monsterData.data.Count; ++i)
            if (monsterData.data[i].id == id)
                return monsterData.data[i];

        return null;
    }

    /// <summary>
    /// Matches on the sort field and returns only the first row with that value, or null.
    /// </summary>
    public MonsterData GetMonsterDataBySort(int sort)
    {
        LoadMonsterData();

        for (int i = 0; i < monsterData.data.Count; ++i)
            if (monsterData.data[i].sort == sort)
                return monsterData.data[i];

        return null;
    }

    /// <summary>
    /// Candidates are monsters with SizeType above 4. The integer Random.Range excludes its upper
    /// bound, so the index is always valid. When no monster qualifies, the fixed name "UFO" is
    /// returned.
    /// </summary>
    public string GetRandomBossName()
    {
        string str = null;
        List<string> names = null;
        LoadMonsterData();
        for (int i = 0; i < monsterData.data.Count; ++i)
        {
            if (monsterData.data[i].SizeType <= 4)
                continue;
            if (names == null)
                names = new List<string>();
            names.Add(monsterData.data[i].name);
        }
        if (names == null)
            str = "UFO";
        else
            str = names[Random.Range(0, names.Count)];
        return str;
    }

#endregion

#region 技能
    DesiSkillData skillData;

    public SkillData GetSkillData(int id)
    {
        LoadSkillData();

        for (int i = 0; i < skillData.data.Count; ++i)
            if (skillData.data[i].id == id)
                return skillData.data[i];
        return null;
    }
#endregion

#region 增益

    DesiBuffData buffData;

    public BuffData GetBuffData(int id)
    {
        LoadBuffData();
        
        for (int i = 0; i < buffData.data.Count; ++i)
            if (buffData.data[i].id == id)
                return buffData.data[i];
        
        return null;
    }

    /// <summary>
    /// Does no Load call of its own; the lookup is left entirely to the ItemDao singleton.
    /// </summary>
    public ItemExcel GetItemData(int id)
    {
        return ItemDao.Inst.GetCfg(id);
    }
    #endregion
#region 礼物

    DesiGiftData giftData;

    public GiftData GetGiftData(int id)
    {
        LoadGiftData();

        for (int i = 0; i < giftData.data.Count; ++i)
            if (giftData.data[i].id == id)
                return giftData.data[i];

        return null;
    }

    public List<GiftData> GetAllGiftDatas()
    {
        LoadGiftData();
        return giftData.data;
    }
#endregion

    DesiStoryData storyData;

    /// <summary>
    /// Same contiguous-group scan as GetBombConData, with id / storyIdGap as the group number.
    /// </summary>
    public void GetStoryData(ref List<StoryData> datas ,int id)
    {
        LoadStoryData();
        datas.Clear();
        bool flag = false;
        for (int i = 0; i < storyData.data.Count; ++i)
        {
            if (storyData.data[i].id / GlobalConstants.storyIdGap == id)
            {
                flag = true;
                datas.Add(storyData.data[i]);
            }
            else
            {
                if (flag)
                    break;
            }
        }
    }

#region 路径事件
    DesiWayEventData wayEventData;

    /// <summary>
    /// A row must match the monster, the point and the prefab. prefab is a string compared with
    /// path.ToString(), so a path of 12 matches "12" but not "012".
    /// </summary>
    public WayEventData GetWayEventData(int monster, int point, int path)
    {
        LoadWayEventData();
        for (int i = 0; i < wayEventData.data.Count; ++i)
        {
            if (wayEventData.data[i].monster != monster)
                continue;
            if (wayEventData.data[i].point != point)
                continue;
            if (wayEventData.data[i].prefab != path.ToString())
                continue;

            return wayEventData.data[i];
        }
        return null;
    }
#endregion
#region 生命事件
    DesiLifeEventData lifeEventData;

    /// <summary>
    /// Returns the first row for this monster whose life band contains the scaled life and whose
    /// prefab equals path as text, or null.
    /// </summary>
    public LifeEventData GetLifeEventData(int monster, int path, float life)
    {
        LoadLifeEventData();
        // Life arrives as a fraction and is scaled to the percentage units of lifemin/lifemax. For
        // example, 0.35 becomes 35, which fits a band with lifemin 30 and lifemax 40. The band
        // excludes lifemin and includes lifemax.
        life *= 100;
        for (int i = 0; i < lifeEventData.data.Count; ++i)
        {
            if (lifeEventData.data[i].monster != monster)
                continue;
            if (life <= lifeEventData.data[i].lifemin)
                continue;
            if (life > lifeEventData.data[i].lifemax)
                continue;
            if (lifeEventData.data[i].prefab != path.ToString())
                continue;

            return lifeEventData.data[i];
        }
        return null;
    }
#endregion
#region 天梯奖励
    public DesiLadderAwardData ladderAwardData;
    /// <summary>
    /// Ladder award ids encode their list type in the hundreds: fType is the enum value plus one,
    /// so enum value 0 selects ids 100 to 199. Returns a new list on every call.
    /// </summary>
    public List<LadderAwardData> GetLadderAwardCfgsByType(SortListTypes type)
    {
        int fType = (int)type + 1;
        LoadLadderAwardData();
        List<LadderAwardData> cfgs = new List<LadderAwardData>();
        for (int i = 0; i < ladderAwardData.data.Count; ++i)
            if (ladderAwardData.data[i].id / 100 == fType)
                cfgs.Add(ladderAwardData.data[i]);
        return cfgs;
    }


    public LadderAwardData GetLadderAwardData(int id)
    {
        LoadLadderAwardData();

        for (int i = 0; i < ladderAwardData.data.Count; ++i)
            if (ladderAwardData.data[i].id == id)
                return ladderAwardData.data[i];
        return null;
    }
    #endregion
    #region 登陆奖励
    DesiLoginAwardData loginAwardData;

    public LoginAwardData GetLoginAwardCfg(int id)
    {
        LoadLoginAwardData();

        for (int i = 0; i < loginAwardData.data.Count; ++i)
            if (loginAwardData.data[i].id == id)
                return loginAwardData.data[i];
        return null;
    }

    /// <summary>
    /// Returns 0 both when the id is missing and when the award is 0, so callers cannot tell the
    /// two apart.
    /// </summary>
    public int GetLoginAward(int id)
    {
        LoadLoginAwardData();

        for (int i = 0; i < loginAwardData.data.Count; ++i)
            if (loginAwardData.data[i].id == id)
                return loginAwardData.data[i].award;
        return 0;
    }

    public List<LoginAwardData> GetAllLoginAwardDatas()
    {
        LoadLoginAwardData();
        return loginAwardData.data;
    }
    #endregion
    #region 充值有礼
    DesiNewPayAwardData newPayAwardData;

    public List<NewPayAwardData> GetAllNewPayAwardDatas()
    {
        LoadNewPayAwardData();
        return newPayAwardData.data;
    }
    #endregion
    public RoomListData GetRoomList( int id)
    {
        return RoomListDao.Inst.GetCfg(id);
    }
    public int GetRoomListCount()
    {
        return RoomListDao.Inst.Count;
    }
    /// <summary>
    /// Walks the room configs in array order from index 1, skipping entry 0. It keeps the id of the
    /// last room the player can enter and stops at the first one they cannot, so rooms must be
    /// ordered by rising requirements. For example, with 500 gold, a room needing 100 is kept and a
    /// later room needing 1000 ends the walk. The result is -1 if the room at index 1 fails or
    /// fewer than two configs exist.
    /// </summary>
    public int GetQuickStartRoom()
    {
        int r = -1;
        //已加载匹配列表
        RoomListData[] cfgs = RoomListDao.Inst.GetCfgs();
        for (int i = 1; i < cfgs.Length;i++)
        {
            RoomListData data = cfgs[i];
            //金币符合条件
            if (data.needMoneyQuickMin <= GameMgr.gold)
            {
                // The rank and VIP limits are alternatives; meeting either one is enough once the
                // gold requirement holds.
                if ( GameMgr.rank >= data.rankLimitMin || GameMgr.vipLvl >= data.vipLimitMin)
                {
                    r = data.id;
                    // continue moves on to the next room; only a room that fails a condition
                    // reaches the break below.
                    continue;
                }
            }
            break;
        }
        return r;
    }

#region 高级玩家称号
    public DesiFirstNameData firstNameData;
    public DesiLastNameData lastNameData;
    public string GetRandomName()
    {
        LoadNameData();
        // Joins a random first name and a random last name with a dot; both name tables must be
        // non-empty, or the index lookup throws.
        return firstNameData.data[Random.Range(0, firstNameData.data.Count)].name + "." + lastNameData.data[Random.Range(0, lastNameData.data.Count)].name;
    }
#endregion
#region 路径点
    DesiWayPointData wayPointsData;

    /// <summary>
    /// Returns the stored position array itself, or null when no way point has that id.
    /// </summary>
    public Vector3[] GetWayPoints(int id)
    {
        LoadWayPointsData();
        for (int i = 0; i < wayPointsData.data.Count; ++i)
        {
            if (wayPointsData.data[i].id == id)
                return wayPointsData.data[i].pos;
        }
        return null;
    }

    public WayPointData GetWayPointCfg(int id)
    {
        LoadWayPointsData();
        for (int i = 0; i < wayPointsData.data.Count; ++i)
        {
            if (wayPointsData.data[i].id == id)
                return wayPointsData.data[i];
        }
        return null;
    }

    public List<WayPointData> GetAllWayPointCfgs()
    {
        LoadWayPointsData();
        return wayPointsData.data;
    }
#endregion

#region 随机小贴士
    List<string> strList;
    /// <summary>
    /// Picks a random tip with id from 1000 through 2000 inclusive, or the default greeting when
    /// none qualify. It shares strList with GetHistory, so each call overwrites the other's
    /// contents.
    /// </summary>
    public string GetRandTips()
    {
        string str = "祝你好运！";
        strList.Clear();
        TipsExcel[] cfgs = TipsDao.Inst.GetCfgs();
        for (int i = 0; i < cfgs.Length; i++)
        {
            if (cfgs[i].id < 1000)
                continue;
            if (cfgs[i].id > 2000)
                continue;
            strList.Add(cfgs[i].content);
        }
        if (strList.Count > 0)
            str = strList[Random.Range(0, strList.Count)];

        return str;
    }
#endregion

#region 排行数据
    DesiRankData rankData;

    public List<RankData> GetAllRankData()
    {
        LoadRankData();
        return rankData.data;
    }

    public RankData GetRankData(int id)
    {
        LoadRankData();
        for (int i = 0; i < rankData.data.Count; ++i)
        {
            if (rankData.data[i].id == id)
                return rankData.data[i];
        }
        return null;
    }

    /// <summary>
    /// Builds an array parallel to the rank table, with needs[i] taken from row i in table order.
    /// </summary>
    public int[] GetAllRankNeed()
    {
        LoadRankData();
        int len = rankData.data.Count;
        int[] needs = new int[len];
        for (int i = 0; i < len; ++i)
            needs[i] = rankData.data[i].need;
        return needs;
    }
#endregion

#region 帮助
    DesiHelpData helpData;

    /// <summary>
    /// Returns an empty string rather than null when the help id is absent.
    /// </summary>
    public string GetHelpContent(int id)
    {
        LoadHelpData();
        for (int i = 0; i < helpData.data.Count; ++i)
        {
            if (helpData.data[i].id == id)
            {
                return helpData.data[i].content;
            }
        }
        return string.Empty;
    }
#endregion
#region VIP
    public VipCfg vipData;

    public VipExcel GetVipData(int id)
    {
        LoadVipData();
        for (int i = 0; i < vipData.data.Count; ++i)
            if (vipData.data[i].id == id)
                return vipData.data[i];

        return null;
    }

    public List<VipExcel> GetAllVipDatas()
    {
        LoadVipData();
        return vipData.data;
    }
#endregion
#region 表情
    public DesiFaceData faceData;

    public FaceData GetFaceData(int id)
    {
        LoadFaceData();
        for (int i = 0; i < faceData.data.Count; ++i)
            if (faceData.data[i].id == id)
                return faceData.data[i];
        return null;
    }
    #endregion
    #region 情绪
    public DesiEmotionData emotionData;

    public EmotionData GetEmotionData(int id)
    {
        LoadEmotionData();
        for (int i = 0; i < emotionData.data.Count; ++i)
            if (emotionData.data[i].id == id)
                return emotionData.data[i];
        return null;
    }
#endregion
#region CmdAnalysis
    /// <summary>
    /// Static, unlike the other tables, so the static CmdAnalysis converters can reach it without
    /// the singleton instance.
    /// </summary>
    static DesiCmdAnalysisData cmdAnalysisData;

    /// <summary>
    /// Maps a name to its id using the first matching row; with no match, src comes back unchanged.
    /// A miss is detected by the result still equalling src, so a row whose id equals its own name
    /// is also logged. The names x, y, z and w are never logged.
    /// </summary>
    public static string CmdAnalysisL2S(string src)
    {
        LoadCmdAnalysisData();
        string result = src;

        for (int i = 0; i < cmdAnalysisData.data.Count; ++i)
        {
            if (cmdAnalysisData.data[i].name == src)
            {
                result = cmdAnalysisData.data[i].id;
                break;
            }
        }
        if (result == src)
        {
            if (src != "x" && src != "y" && src != "z" && src != "w")
                GlobalFunctions.Log("l2s analysis miss: " + src);
        }

        return result;

    }

    /// <summary>
    /// Reverse of CmdAnalysisL2S, mapping id to name. Only x, y and z are exempt from the miss log
    /// here; w is logged.
    /// </summary>
    public static string CmdAnalysisS2L(string src)
    {
        LoadCmdAnalysisData();
        string result = src;
        for (int i = 0; i < cmdAnalysisData.data.Count; ++i)
        {
            if (cmdAnalysisData.data[i].id == src)
            {
                result = cmdAnalysisData.data[i].name;
                break;
            }
        }
        if (result == src)
        {
            if (src != "x" && src != "y" && src != "z")
                GlobalFunctions.Log("s2l analysis miss: " + src);
        }

        return result;
    }
#endregion

#region 运营商号码

    public DesiSpNumData spNumData;

    /// <summary>
    /// Looks up the carrier type from the first three digits, then from the first four if that
    /// finds nothing. For "1391234" it tries 139, then 1391. int.Parse throws on a non-digit
    /// prefix. The result is 0 when neither prefix matches or the number is too short.
    /// </summary>
    public int GetSpNumType(string phoneNum)
    {
        int strLen, phoneHead;
        int type = 0;
        LoadSpNumData();

        strLen = phoneNum.Length;
        if (strLen >= 3)
        {
            phoneHead = int.Parse(phoneNum.Substring(0, 3));
            for (int i = 0; i < spNumData.data.Count; i++)
            {
                if (spNumData.data[i].id == phoneHead)
                {
                    type = spNumData.data[i].type;
                    break;
                }
            }
        }
        // A three-digit hit wins outright; the four-digit prefix is tried only when type is still
        // 0.
        if (type != 0)
            return type;
        if (strLen >= 4)
        {
            phoneHead = int.Parse(phoneNum.Substring(0, 4));
            for (int i = 0; i < spNumData.data.Count; i++)
            {
                if (spNumData.data[i].id == phoneHead)
                {
                    type = spNumData.data[i].type;
                    return type;
                }
            }
        }
        return type;
    }
#endregion

#region 怪物星级计算
    public DesiMonsterStarData monsterStarData;

    /// <summary>
    /// type selects the threshold column: 1 is velocity, 2 is hp, 3 is price, and any other value
    /// returns 1 at once. Any unmatched value also gives 1.
    /// </summary>
    public int GetMonsterStar(int type, float value)
    {
        LoadMonsterStarData();
        /* 遍历星星计数 */
        MonsterStarData pStarData;
        // Scans from the last row back, so with thresholds rising through the table the highest
        // star the value reaches is found first. For example, with thresholds 10/20/30 giving
        // stars 1/2/3, a value of 25 fails 30 and returns star 2.
        for (int i = monsterStarData.data.Count - 1; i >= 0 ; i--)
        {
            pStarData = monsterStarData.data[i];
            switch (type)
            {
                case 1:
                    if (value >= pStarData.velocity)
                    {
                        return pStarData.star;
                    }
                    break;
                case 2:
                    if (value >= pStarData.hp)
                    {
                        return pStarData.star;
                    }
                    break;
                case 3:
                    if (value >= pStarData.price)
                    {
                        return pStarData.star;
                    }
                    break;
                default:
                    return 1;
            }
        }
        return 1;
    }
#endregion

#region 历史记录

    public DesiHistoryData historyData;

    /// <summary>
    /// Picks a random content line for the scene from the shared strList, or the default greeting
    /// when the scene has no rows.
    /// </summary>
    public string GetHistory(int scene)
    {
        string strHistory;
        int nLocation;
        LoadHistoryData();
        /* 获取台词队列 */
        strList.Clear();
        for (int i = 0; i < historyData.data.Count; i++)
        {
            if (historyData.data[i].scene == scene)
            {
                strList.Add(historyData.data[i].content);
            }
        }
        /* 获取台词 */
        if (strList.Count > 0)
        {
            nLocation = UnityEngine.Random.Range(0, strList.Count);
            strHistory = strList[nLocation];
        }
        else
        {
            strHistory = "祝你好运！";
        }
        return strHistory;
    }
#endregion

#region boss台词

    public DesiBossTalkData bossTalkData;
    List<BossTalkData> btList;

    /// <summary>
    /// Gathers all lines for the scene into btList and returns one at random, or null when the
    /// scene has none.
    /// </summary>
    public BossTalkData GetBossTalkData(int scene)
    {
        LoadBossTalkData();
        btList.Clear();
        BossTalkData bt = null;

        for (int i = 0; i < bossTalkData.data.Count; ++i)
        {
            if (bossTalkData.data[i].scene == scene)
                btList.Add(bossTalkData.data[i]);
        }
        if (btList.Count <= 0)
            return bt;

        return btList[UnityEngine.Random.Range(0, btList.Count)];
    }

    #endregion
#region 分享
    public DesiShareData shareData;

    public ShareData GetShareData(int id)
    {
        LoadShareData();
        for (int i = 0; i < shareData.data.Count; ++i)
            if (shareData.data[i].id == id)
                return shareData.data[i];

        return null;
    }
#endregion
#region 版本
    public DesiVersionData versionData;

    public VersionData GetVersionData(int id)
    {
        LoadVersionData();
        for (int i = 0; i < versionData.data.Count; ++i)
            if (versionData.data[i].id == id)
                return versionData.data[i];
        return null;
    }
#endregion
}
