/*
 * One mail template row, with Id as its lookup key and a title and content text.
 */
using Data.CfgData.CfgFile;
using System;

namespace Data.CfgData.Excel
{
    [Serializable]
    public class MailExcel : IExcel<int>
    {
        public int Id;
        public string Title;
        public string Content;

        public int GetKey()
        {
            return Id;
        }
    }
}
