/*
 * One room list config row keyed by id. It carries entry limits, display data and a HeroLvMap
 * table whose positions GetIndexByLv looks up.
 */
using System;
using UnityEngine;
using Data.CfgData.Excel;
using Data.CfgData.CfgFile;

[Serializable]
public class RoomListData : IExcel<int>
{
    public int id;

    public string sprite;

    public string text;

    public string limit;

    public int coinMin;

    public int[] HeroLvMap;

    public int HeroLvMin;

    public int herolvlmax;

    public int times;

    public string scene;

    public string audio;

    public string description;

    public int hide;

    public string preview;

    public int needMoneyQuickMin;

    public int needMoneyQuickMax;

    public int displayPeopleMin;

    public int rankLimitMin;

    public int vipLimitMin;


    /// <summary>
    /// Returns the position of the first entry in HeroLvMap equal to lv, or -1 if none matches. For
    /// HeroLvMap {1, 3, 5}, lv 3 gives 1 and lv 4 gives -1. HeroLvMap must be non-null.
    /// </summary>
    public int GetIndexByLv(int lv)
    {
        for (int i = 0; i < HeroLvMap.Length; i++)
        {
            if (lv == HeroLvMap[i])
            {
                return i;
            }
        }
        return -1;
    }

    public int GetKey()
    {
        return id;
    }

}


/// <summary>
/// Empty subclass that binds the generic config container to RoomListData rows.
/// </summary>
public class DesiRoomListData : BaseCfg<RoomListData>
{
}
