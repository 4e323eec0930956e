/*
 * Serializable record of award strings plus an int awardhero; DesiNewPayAwardData wraps it.
 */
using System;

[Serializable]
public class NewPayAwardData
{
    public int id;
    public string awardcoin;
    public string awarditem;
    public int awardhero;
}

public class DesiNewPayAwardData : Data.CfgData.CfgFile.BaseCfg<NewPayAwardData>
{
}
