/*
 * Serializable record of an id, a scene number and text fields; DesiBossTalkData binds BaseCfg to
 * this row type.
 */
using System;

[Serializable]
public class BossTalkData
{
    public int id;
    public string name;
    public string res;
    public int scene;
    public string content1;
    public string content2;
}

public class DesiBossTalkData : Data.CfgData.CfgFile.BaseCfg<BossTalkData>
{
}
