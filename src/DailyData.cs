/*
 * Serializable daily-task record mixing int codes, string parameters and award amounts;
 * DesiDailyData binds BaseCfg to it.
 */
using System;

[Serializable]
public class DailyData
{
    public int id;
    public int tasktype;
    public int targettype;
    public string targetparam1;
    public string targetparam2;
    public int pretask;
    public string awardcoin;
    public string awarditem;
    public int lvlneed;
    public string taskicon;
    public string targeticon;
    public string description;
    /// <summary>
    /// The two award amounts are uint, so they cannot hold negative values, unlike the string award
    /// fields above.
    /// </summary>
    public uint AwardGold;
    public uint AwardGem;
}

public class DesiDailyData : Data.CfgData.CfgFile.BaseCfg<DailyData>
{
}
