namespace Module.GemMall.View
{
    /// <summary>
    /// 打开宝石商城弹窗的附带数据(GoodsInfo或PendingOrderInfo)
    /// </summary>
    public class OpenPanelParam
    {
        public object obj;
    }
}
