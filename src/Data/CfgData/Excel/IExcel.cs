namespace Data.CfgData.Excel
{
    /// <summary>
    /// 配置表的行：以主键索引
    /// </summary>
    public interface IExcel<TKey>
    {
        TKey GetKey();
    }
}
