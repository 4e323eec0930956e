/*
 * Serializable record of ids, weight and rotation; DesiBombContentData binds BaseCfg to it.
 */
using System;

[Serializable]
public class BombContentData
{
    public int id;
    public int monster;
    public int weight;
    public float rotate;
}

public class DesiBombContentData : Data.CfgData.CfgFile.BaseCfg<BombContentData>
{
}
