namespace Item.Event
{
    /// <summary>
    /// Event name strings for item actions. Listeners must match the exact text, including the
    /// "ItemEvent_" prefix.
    /// </summary>
    public class ItemEvent
    {
        /// <summary>
        /// 打开商城
        /// </summary>
        public const string ShowBuyItem = "ItemEvent_ShowBuyItem";
        /// <summary>
        /// 购买物品
        /// </summary>
        public const string BuyItem = "ItemEvent_BuyItem";
        /// <summary>
        /// 出售物品
        /// </summary>
        public const string SellItem = "ItemEvent_SellItem";
        /// <summary>
        /// 赠送物品
        /// </summary>
        public const string GiveItem = "ItemEvent_GiveItem";
    }
}
