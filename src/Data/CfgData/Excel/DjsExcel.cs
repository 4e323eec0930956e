/*
 * One countdown reward row. Id is its key, and Type is the value DjsDao groups rows by.
 */
using Data.CfgData.CfgFile;
using System;

namespace Data.CfgData.Excel
{
    [Serializable]
    public class DjsExcel : IExcel<int>
    {
        public int Id;
        public int Type;
        public int RankingMin;
        public int RankingMax;
        public int RewardId;
        public int RewardCount;
        public string Icon;

        public int GetKey()
        {
            return Id;
        }
    }
}
