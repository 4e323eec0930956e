/*
 * Serializable share record with award strings, count and condition ints, two string parameters,
 * content and link; DesiShareData binds BaseCfg to it.
 */
using System;

[Serializable]
public class ShareData
{
    public int id;
    public string awardcoin;
    public string awarditem;
    public int count;
    public int condition;
    public string param1;
    public string param2;
    public string content;
    public string link;
}

public class DesiShareData : Data.CfgData.CfgFile.BaseCfg<ShareData>
{
}
