/*
 * Serializable monster record that also implements IExcel<int>, exposing its id as the int key;
 * DesiMonsterData binds BaseCfg to it. It is the only record in these files with its own key
 * accessor.
 */
using System;
using Data.CfgData.Excel;

[Serializable]
public class MonsterData : IExcel<int>
{
    public int id;
    public string name;
    public string model;
    public float velocity;
    public float angularVelocity;
    /// <summary>
    /// hpmin and hpmax are floats held side by side; nothing in this class orders or checks them.
    /// </summary>
    public float hpmin;
    public float hpmax;
    public int gold;
    public int exp;
    public float scale;
    public int SizeType;
    public int typeCount;
    public string icon;
    public float hitFactor;
    public float damageFactor;
    public int color;
    public int damagemax;
    public string nation;
    public string uiName;
    public int sort;
    public string soundHurt;
    public string soundDie;
    public string psAfterHurt;
    public string BombAfterHurt;
    public string fallParticle;
    public string bombDirectly;
    public string psOnTheEnd;
    public int maxAngle;
    public string introduce;
    public int Gold2;
    public int BombEff;
    public int PlaneType;
    public int DropGem;
    public int LinkEff;
    public int Group;

    /// <summary>
    /// Returns id unchanged, so two rows with the same id give the same key; for example id 7 gives
    /// key 7.
    /// </summary>
    public int GetKey()
    {
        return id;
    }
}

public class DesiMonsterData : Data.CfgData.CfgFile.BaseCfg<MonsterData>
{
}
