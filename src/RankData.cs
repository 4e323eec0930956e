/*
 * Serializable rank record with need and TotalNeed ints, a float awardparam and a hero int;
 * DesiRankData wraps it.
 */
using System;

[Serializable]
public class RankData
{
    public int id;
    public string name;
    public int need;
    public string icon;
    public int hero;
    public float awardparam;
    public int TotalNeed;
}

public class DesiRankData : Data.CfgData.CfgFile.BaseCfg<RankData>
{
}
