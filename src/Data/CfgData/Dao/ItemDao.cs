/*
 * Serves the "data_item" table, with the rows sorted by ascending id in the ProcessCfgsAfter
 * override.
 */
using Data.CfgData.Excel;
using Data.CfgData.CfgFile;
using System;

namespace Data.CfgData.Dao
{
    public class ItemDao : BaseDao<ItemDao, int, ItemCfg, ItemExcel>
    {
        public override string GetName()
        {
            return "data_item";
        }

        protected override void ProcessCfgsAfter(ref ItemExcel[] cfgs)
        {
            Array.Sort<ItemExcel>(cfgs, OrderHandler);
        }

        /// <summary>
        /// A negative result puts a first. For example, ids 2 and 7 give -5.
        /// </summary>
        private int OrderHandler(ItemExcel a, ItemExcel b)
        {
            return a.id - b.id;
        }
    }
}
