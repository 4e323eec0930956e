/*
 * Holds one broadcast config row. It exposes its weight for random picks and its id as the lookup
 * key.
 */
using System;
using UnityEngine;
using Helpers;
using Data.CfgData.CfgFile;
using Data.CfgData.Excel;

[Serializable]
public class BroadcastData : IRandomItem, IExcel<int>
{
    public int id;

    public int weight;

    public string description;

    public int type;

    public float param;

    public int GetWeight()
    {
        return weight;
    }

    public int GetKey()
    {
        return id;
    }
}

/// <summary>
/// Empty subclass that binds the generic config container to BroadcastData rows.
/// </summary>
public class DesiBroadcastData : BaseCfg<BroadcastData>
{
}
