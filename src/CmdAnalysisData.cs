/*
 * Serializable record whose id is a string, not an int; DesiCmdAnalysisData binds BaseCfg to it.
 */
using System;

[Serializable]
public class CmdAnalysisData
{
    public string id;
    public string name;
}

public class DesiCmdAnalysisData : Data.CfgData.CfgFile.BaseCfg<CmdAnalysisData>
{
}
