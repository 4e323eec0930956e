/*
 * Serializable record whose first field is star rather than id; DesiMonsterStarData wraps it.
 */
using System;

[Serializable]
public class MonsterStarData
{
    public int star;
    public float velocity;
    public float hp;
    public int price;
}

public class DesiMonsterStarData : Data.CfgData.CfgFile.BaseCfg<MonsterStarData>
{
}
