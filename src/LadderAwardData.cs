/*
 * Serializable award record with paired sortmin and sortmax ints and int award fields;
 * DesiLadderAwardData wraps it.
 */
using System;

[Serializable]
public class LadderAwardData
{
    public int id;
    public int sortmin;
    public int sortmax;
    public string content;
    public int awardType;
    public int award;
}

public class DesiLadderAwardData : Data.CfgData.CfgFile.BaseCfg<LadderAwardData>
{
}
