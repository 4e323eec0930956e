/*
 * Serializable id-and-name record; DesiLastNameData binds BaseCfg to this row type.
 */
using System;

[Serializable]
public class LastNameData
{
    public int id;
    public string name;
}

public class DesiLastNameData : Data.CfgData.CfgFile.BaseCfg<LastNameData>
{
}
