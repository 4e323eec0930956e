/*
 * Serializable gift record with award strings, int requirement and time fields, four string
 * parameters and display text; DesiGiftData binds BaseCfg to it.
 */
using System;

[Serializable]
public class GiftData
{
    public int id;
    public string awardcoin;
    public string awarditem;
    public string activetarget;
    public int active;
    public int needrank;
    public int needpay;
    /// <summary>
    /// Begin and end times are plain ints here; nothing in this class converts or checks them.
    /// </summary>
    public int begintime;
    public int endtime;
    public int needtype;
    public string param1;
    public string param2;
    public string param3;
    public string param4;
    public string name;
    public string description;
    public string icon;
}

public class DesiGiftData : Data.CfgData.CfgFile.BaseCfg<GiftData>
{
}
