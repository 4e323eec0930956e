/*
 * Defines a minimal serializable row of id and type, with an empty BaseCfg table class.
 */
using System;
using Data.CfgData.CfgFile;

[Serializable]
public class SpNumData
{
    public int id;

    public int type;
}

public class DesiSpNumData : BaseCfg<SpNumData>
{
}
