/*
 * Holds string keys for VIP events; every value starts with "VIPEvent_" and no two are equal, so
 * code matching on a key's value can tell the events apart.
 */
namespace Module.VIP.Event
{
    /// <summary>
    /// VIP在游戏内发出的事件枚举
    /// </summary>
    public class VIPEvent
    {
        /// <summary>
        /// 请求购买
        /// </summary>
        public const string ReqBuyVipGift = "VIPEvent_ReqBuyGoldGift";

        /// <summary>
        /// 关闭VIP面板
        /// </summary>
        public const string CloseVIPPanel = "VIPEvent_CloseVipPanel";


        public const string VIPPanelIsOpen = "VIPEvent_VIPPanelIsOpen";
        public const string DisplayVipWeapon = "VIPEvent_DisplayVipWeapon";
        /// <summary>
        /// Its value differs from ReqBuyVipGift's, so these are two separate events.
        /// </summary>
        public const string BuyVipGift = "VIPEvent_BuyVipGoldGift";
    }
}
