/*
 * Serializable buff record typed by the BuffType enum; DesiBuffData binds BaseCfg to this row
 * type.
 */
using System;

[Serializable]
public class BuffData
{
    public int id;
    public Module.Battle.Enums.BuffType type;
    public float time;
    public string spres;
    public string parameter1;
}

public class DesiBuffData : Data.CfgData.CfgFile.BaseCfg<BuffData>
{
}
