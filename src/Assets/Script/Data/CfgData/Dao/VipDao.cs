/*
 * Serves the "data_vip" table, with the rows sorted by ascending id in the ProcessCfgsAfter
 * override.
 */
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Data.CfgData.CfgFile;
using System;

namespace Assets.Script.Data.CfgData.Dao
{
    public class VipDao : BaseDao<VipDao, int, VipCfg, VipExcel>
    {

        public override string GetName()
        {
            return "data_vip";
        }

        /// <summary>
        /// Adds nothing of its own and only defers to the base setup.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
        }

        protected override void ProcessCfgsAfter(ref VipExcel[] cfgs)
        {
            Array.Sort<VipExcel>(cfgs, OrderHandler);
        }

        /// <summary>
        /// A negative result puts a first. For example, ids 1 and 4 give -3.
        /// </summary>
        private int OrderHandler(VipExcel a, VipExcel b)
        {
            return a.id - b.id;
        }


    }
}
