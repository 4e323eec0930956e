/*
 * Defines serializable VersionData rows with string game and version fields and an integer state.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class VersionData
{
    public int id;

    public string game;

    public string version;

    public int state;
}

public class DesiVersionData : BaseCfg<VersionData> {}
