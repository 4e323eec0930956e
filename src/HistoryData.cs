/*
 * Serializable record of id, scene number and content; DesiHistoryData wraps it.
 */
using System;

[Serializable]
public class HistoryData
{
    public int id;
    public int scene;
    public string content;
}

public class DesiHistoryData : Data.CfgData.CfgFile.BaseCfg<HistoryData>
{
}
