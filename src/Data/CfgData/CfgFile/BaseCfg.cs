using System.Collections.Generic;
using Data.CfgData.Excel;
using UnityEngine;

namespace Data.CfgData.CfgFile
{
    /// <summary>
    /// 配置表文件：一张表的所有行
    /// </summary>
    public class BaseCfg<T> : ScriptableObject
    {
        public List<T> data;
    }

    public class VipCfg : BaseCfg<VipExcel>
    {
    }

    public class ItemCfg : BaseCfg<ItemExcel>
    {
    }

    public class MailCfg : BaseCfg<MailExcel>
    {
    }

    public class TipsCfg : BaseCfg<TipsExcel>
    {
    }

    public class DjsCfg : BaseCfg<DjsExcel>
    {
    }

    /// <summary>
    /// 路径点：位置、到下一点的方向与距离
    /// </summary>
    public class WayPointInfo
    {
        public Vector3 Point;

        public Vector3 Normalized;

        public float NextDest;
    }
}
