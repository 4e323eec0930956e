/*
 * Defines serializable ShopData rows of public fields, and DesiShopData, a BaseCfg table over them
 * that is marked obsolete so any use is flagged.
 */
using System;
using System.Runtime.CompilerServices;
using Data.CfgData;
using Data.CfgData.CfgFile;

[Serializable]
public class ShopData
{
    public int id;

    public int Type;

    public string sprite;

    public float cost;

    public int item;

    public string text;

    public string index;

    public string desc;

    public string note;

    public int sort;
    public bool IsBlackGold;
    public ShopData()
    {
    }
}
[Obsolete("已经完成改由服务器端下发了")]
public class DesiShopData : BaseCfg<ShopData>
{
    public DesiShopData()
    {
    }
}
