/*
 * Serves the rows of the "data_djs" table, sorted by ascending Id through the ProcessCfgsAfter
 * override. GetDjsCfgsByType then filters that sorted array by Type.
 */
using System;
using System.Collections.Generic;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Data.CfgData.CfgFile;

namespace Assets.Script.Data.CfgData.Dao
{
    public class DjsDao : BaseDao<DjsDao, int, DjsCfg, DjsExcel>
    {
        public override string GetName()
        {
            return "data_djs";
        }

        protected override void ProcessCfgsAfter(ref DjsExcel[] cfgs)
        {
            Array.Sort<DjsExcel>(cfgs, OrderHandler);
        }

        /// <summary>
        /// Orders ascending by Id: for Id 5 against Id 2 it returns 3, which is positive, so Id 2
        /// sorts first.
        /// </summary>
        private int OrderHandler(DjsExcel a, DjsExcel b)
        {
            return a.Id - b.Id;
        }

        /// <summary>
        /// Scans every row and returns a new list of the Type matches in Id order. The list is
        /// empty when nothing matches.
        /// </summary>
        public List<DjsExcel> GetDjsCfgsByType(int type)
        {
            var res = new List<DjsExcel>();
            var cfgs = GetCfgs();
            foreach (var cfg in cfgs)
            {
                if (cfg.Type == type)
                {
                    res.Add(cfg);
                }
            }

            return res;
        }
    }
}
