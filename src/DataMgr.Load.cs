using System.Collections.Generic;
using Data.CfgData.CfgFile;
using UnityEngine;

/// <summary>
/// 配置表加载：每张表从 Resources/Data/data_xxx.json 加载一次
/// </summary>
public partial class DataMgr
{
    public DataMgr()
    {
        strList = new List<string>();
        btList = new List<BossTalkData>();
    }

    private static T LoadTable<T>(string name) where T : ScriptableObject
    {
        T table = Resources.Load<T>("Data/" + name);
        if (table == null)
        {
            Debug.LogError("配置表加载失败: Data/" + name);
        }
        return table;
    }

    public void LoadHeroData()
    {
        if (heroData == null)
        {
            heroData = LoadTable<DesiHeroData>("data_hero");
        }
    }

    public void LoadHero2Data()
    {
        if (hero2Data == null)
        {
            hero2Data = LoadTable<DesiHero2Data>("data_hero2");
        }
    }

    public void LoadDailyData()
    {
        if (dailyData == null)
        {
            dailyData = LoadTable<DesiDailyData>("data_daily");
        }
    }

    public void LoadTaskData()
    {
        if (taskData == null)
        {
            taskData = LoadTable<DesiTaskData>("data_task");
        }
    }

    public void LoadBombConData()
    {
        if (bombConData == null)
        {
            bombConData = LoadTable<DesiBombContentData>("data_bombcontent");
        }
    }

    public void LoadStoryConData()
    {
        if (storyConData == null)
        {
            storyConData = LoadTable<DesiStoryContentData>("data_storycontent");
        }
    }

    public void LoadEndlessConData()
    {
        if (endlessConData == null)
        {
            endlessConData = LoadTable<DesiEndlessContentData>("data_endlesscontent");
        }
    }

    public void LoadEndlessData()
    {
        if (endlessData == null)
        {
            endlessData = LoadTable<DesiEndlessData>("data_endless");
        }
    }

    public void LoadMonsterData()
    {
        if (monsterData == null)
        {
            monsterData = LoadTable<DesiMonsterData>("data_monster");
        }
    }

    public void LoadSkillData()
    {
        if (skillData == null)
        {
            skillData = LoadTable<DesiSkillData>("data_skill");
        }
    }

    public void LoadBuffData()
    {
        if (buffData == null)
        {
            buffData = LoadTable<DesiBuffData>("data_buff");
        }
    }

    public void LoadGiftData()
    {
        if (giftData == null)
        {
            giftData = LoadTable<DesiGiftData>("data_gift");
        }
    }

    public void LoadStoryData()
    {
        if (storyData == null)
        {
            storyData = LoadTable<DesiStoryData>("data_story");
        }
    }

    public void LoadWayEventData()
    {
        if (wayEventData == null)
        {
            wayEventData = LoadTable<DesiWayEventData>("data_wayevent");
        }
    }

    public void LoadLifeEventData()
    {
        if (lifeEventData == null)
        {
            lifeEventData = LoadTable<DesiLifeEventData>("data_lifeevent");
        }
    }

    public void LoadLadderAwardData()
    {
        if (ladderAwardData == null)
        {
            ladderAwardData = LoadTable<DesiLadderAwardData>("data_ladderaward");
        }
    }

    public void LoadLoginAwardData()
    {
        if (loginAwardData == null)
        {
            loginAwardData = LoadTable<DesiLoginAwardData>("data_loginaward");
        }
    }

    public void LoadNewPayAwardData()
    {
        if (newPayAwardData == null)
        {
            newPayAwardData = LoadTable<DesiNewPayAwardData>("data_newpayaward");
        }
    }

    public void LoadNameData()
    {
        if (firstNameData == null)
        {
            firstNameData = LoadTable<DesiFirstNameData>("data_firstname");
        }
        if (lastNameData == null)
        {
            lastNameData = LoadTable<DesiLastNameData>("data_lastname");
        }
    }

    public void LoadWayPointsData()
    {
        if (wayPointsData == null)
        {
            wayPointsData = LoadTable<DesiWayPointData>("data_waypoint");
        }
    }

    public void LoadRankData()
    {
        if (rankData == null)
        {
            rankData = LoadTable<DesiRankData>("data_rank");
        }
    }

    public void LoadHelpData()
    {
        if (helpData == null)
        {
            helpData = LoadTable<DesiHelpData>("data_help");
        }
    }

    public void LoadVipData()
    {
        if (vipData == null)
        {
            vipData = LoadTable<VipCfg>("data_vip");
        }
    }

    public void LoadFaceData()
    {
        if (faceData == null)
        {
            faceData = LoadTable<DesiFaceData>("data_face");
        }
    }

    public void LoadEmotionData()
    {
        if (emotionData == null)
        {
            emotionData = LoadTable<DesiEmotionData>("data_emotion");
        }
    }

    public static void LoadCmdAnalysisData()
    {
        if (cmdAnalysisData == null)
        {
            cmdAnalysisData = LoadTable<DesiCmdAnalysisData>("data_cmdanalysis");
        }
    }

    public void LoadSpNumData()
    {
        if (spNumData == null)
        {
            spNumData = LoadTable<DesiSpNumData>("data_spnum");
        }
    }

    public void LoadMonsterStarData()
    {
        if (monsterStarData == null)
        {
            monsterStarData = LoadTable<DesiMonsterStarData>("data_monsterstar");
        }
    }

    public void LoadHistoryData()
    {
        if (historyData == null)
        {
            historyData = LoadTable<DesiHistoryData>("data_history");
        }
    }

    public void LoadBossTalkData()
    {
        if (bossTalkData == null)
        {
            bossTalkData = LoadTable<DesiBossTalkData>("data_bosstalk");
        }
    }

    public void LoadShareData()
    {
        if (shareData == null)
        {
            shareData = LoadTable<DesiShareData>("data_share");
        }
    }

    public void LoadVersionData()
    {
        if (versionData == null)
        {
            versionData = LoadTable<DesiVersionData>("data_version");
        }
    }
}
