/*
 * Serializable record of int settings plus content and room strings; DesiEndlessData binds BaseCfg
 * to it.
 */
using System;

[Serializable]
public class EndlessData
{
    public int id;
    public int condition;
    public int cmd;
    public string content;
    public int weight;
    public int cd;
    public string room;
}

public class DesiEndlessData : Data.CfgData.CfgFile.BaseCfg<EndlessData>
{
}
