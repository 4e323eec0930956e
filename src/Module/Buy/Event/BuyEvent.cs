using Core.Module.EventDispatch;

namespace Module.Buy.Event
{

    /// <summary>
    /// 购买模块事件
    /// </summary>
    public class BuyEvent
    {

        /// <summary>
        /// 请求商城数据
        /// </summary>
        public const string ReqShopData = "BuyEvent_ReqShopData";

        /// <summary>
        /// 购买物品
        /// </summary>
        public const string BuyGood = "BuyEvent_BuyGood";

        /// <summary>
        /// 关闭商城
        /// </summary>
        public const string CloseMallPanel = "BuyEvent_CloseMallPanel";


        /// <summary>
        /// Refresh the goods list. Like the other keys, the value carries the BuyEvent_ prefix;
        /// listeners match this exact string.
        /// </summary>
        public const string RefreshGoodList = "BuyEvent_RefreshGoodList";
    }
}
