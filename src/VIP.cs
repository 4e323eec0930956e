/*
 * Defines serializable VipData rows with one float and several integer and text fields, loaded
 * through DesiVipData.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class VipData
{
    public int id;

    public float extrarank;

    public int needpay;

    public int hero;

    public string description;

    public int gift;
}

public class DesiVipData : BaseCfg<VipData> {}
