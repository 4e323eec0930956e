/*
 * Defines a serializable row holding an id and an array of Unity Vector3 positions.
 */
using Data.CfgData.CfgFile;
using System;
using UnityEngine;

[Serializable]
public class WayPointData
{
    public int id;

    public Vector3[] pos;
}

public class DesiWayPointData : BaseCfg<WayPointData> {}
