/*
 * Serves the "data_mail" table through the generic base DAO, keyed by int.
 */
using Data.CfgData.CfgFile;
using Data.CfgData.Excel;

namespace Data.CfgData.Dao
{
    public class MailDao : BaseDao<MailDao, int, MailCfg, MailExcel>
    {
        public override string GetName()
        {
            return "data_mail";
        }
    }
}
