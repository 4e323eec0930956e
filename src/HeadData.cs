/*
 * Serializable record of id, UI name, int requirement and text; DesiHeadData wraps it.
 */
using System;

[Serializable]
public class HeadData
{
    public int id;
    public string uiname;
    public int need;
    public string text;
}

public class DesiHeadData : Data.CfgData.CfgFile.BaseCfg<HeadData>
{
}
