/*
 * Serializable record of int condition fields and name, icon and panel strings; DesiHero2Data
 * wraps it.
 */
using System;

[Serializable]
public class Hero2Data
{
    public int id;
    public int condition;
    public int param;
    public int level;
    public string name;
    public string icon;
    public string jumpPanel;
}

public class DesiHero2Data : Data.CfgData.CfgFile.BaseCfg<Hero2Data>
{
}
