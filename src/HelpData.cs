/*
 * Serializable id-and-content record; DesiHelpData binds BaseCfg to this row type.
 */
using System;

[Serializable]
public class HelpData
{
    public int id;
    public string content;
}

public class DesiHelpData : Data.CfgData.CfgFile.BaseCfg<HelpData>
{
}
