/*
 * One tip row, with id as its lookup key and type, content and jump values.
 */
using Data.CfgData.CfgFile;
using System;

namespace Data.CfgData.Excel
{
    [Serializable]
    public class TipsExcel : IExcel<int>
    {
        public int id;
        public int type;
        public string content;
        public int jump;

        public int GetKey()
        {
            return id;
        }
    }
}
