/*
 * Serializable id-and-name record; DesiFirstNameData binds BaseCfg to this row type.
 */
using System;

[Serializable]
public class FirstNameData
{
    public int id;
    public string name;
}

public class DesiFirstNameData : Data.CfgData.CfgFile.BaseCfg<FirstNameData>
{
}
