/*
 * Registers UIBaseNewbieGiftPanel for its URL so the item is created as that class. Run this
 * before CreateInstance.
 */
using Core.Panel;
using FairyGUI;

namespace UIBase.NewbieGift
{
    public class NewbieGiftBinder
    {
        public NewbieGiftBinder() { }

        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseNewbieGiftPanel.URL, typeof(UIBaseNewbieGiftPanel));
        }
    }
}
