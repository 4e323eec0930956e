/*
 * Serializable record of five int fields; DesiEndlessContentData binds BaseCfg to this row type.
 */
using System;

[Serializable]
public class EndlessContentData
{
    public int id;
    public int time;
    public int eventid;
    public int monster;
    public int path;
}

public class DesiEndlessContentData : Data.CfgData.CfgFile.BaseCfg<EndlessContentData>
{
}
