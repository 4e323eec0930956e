/*
 * Defines serializable WayEventData rows with two string parameter fields, tabled by
 * DesiWayEventData.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class WayEventData
{
    public int id;

    public string prefab;

    public int point;

    public int monster;

    public int eventtype;

    public string parameter1;

    public string parameter2;
}

public class DesiWayEventData : BaseCfg<WayEventData> {}
