/*
 * Serves the "data_tips" table through the generic base DAO, keyed by int.
 */
using Data.CfgData.CfgFile;
using Data.CfgData.Excel;

namespace Data.CfgData.Dao
{
    public class TipsDao : BaseDao<TipsDao, int, TipsCfg, TipsExcel>
    {
        public override string GetName()
        {
            return "data_tips";
        }
    }
}
