/*
 * Serializable record of id, award and time ints; DesiOnlineAwardData wraps it.
 */
using System;

[Serializable]
public class OnlineAwardData
{
    public int id;
    public int award;
    public int time;
}

public class DesiOnlineAwardData : Data.CfgData.CfgFile.BaseCfg<OnlineAwardData>
{
}
