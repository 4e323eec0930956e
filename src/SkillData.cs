/*
 * Defines serializable SkillData rows of numeric values and name strings, loaded through
 * DesiSkillData, an empty BaseCfg subclass.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class SkillData
{
    public int id;

    public int cost;

    public int track;

    public float velocity;

    public float power;

    public int attacktype;

    public float attackRange;

    public string animation;

    public float cd;

    public string prefab;

    /// <summary>
    /// The se and sound fields come in pairs numbered 1 and 2.
    /// </summary>
    public string se1;

    public string se2;

    public string sound1;

    public string sound2;

    public int triggertype;

    public float triggerparam;

    public int triggerbuff;

    public int triggercd;
}

public class DesiSkillData : BaseCfg<SkillData> {}
