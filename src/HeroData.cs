/*
 * Serializable hero record with two skill values, level-up costs and many resource and sound name
 * strings; DesiHeroData binds BaseCfg to it and adds no members.
 */
using System;

[Serializable]
public class HeroData
{
    public int id;
    public string name;
    public string modelname;
    public string uiname;
    /// <summary>
    /// Skills are held as two plain int values, not as references to other objects.
    /// </summary>
    public int skill1;
    public int skill2;
    public int lvlupNeedGold;
    public int lvlupNeedRank;
    public string soundShow;
    public string soundCheer;
    public string soundSp;
    public string psBaozou;
    public string psBianshen;
    public string headUiName;
    public string displayRes;
    public string shootPsBeforeBianshen;
    public string shootPsAfterBianshen;
    public string description1;
    public string description2;
}

public class DesiHeroData : Data.CfgData.CfgFile.BaseCfg<HeroData>
{
}
