/*
 * Registers ten GemMall classes with UIObjectFactory under their URLs, so UIPackage creates those
 * types instead of the plain FairyGUI base classes. BindAll has to run before any of these
 * components is created, or any component that nests them. Otherwise the casts in CreateInstance
 * and ConstructFromXML fail.
 */
using FairyGUI;


namespace UIBase.GemMall
{
    public class GemMallBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseGoods2.URL, typeof(UIBaseGoods2));
            UIObjectFactory.SetPackageItemExtension(UIBaseGoods.URL, typeof(UIBaseGoods));
            UIObjectFactory.SetPackageItemExtension(UIBaseGemMallPanel.URL, typeof(UIBaseGemMallPanel));
            UIObjectFactory.SetPackageItemExtension(UIBasePayApplePanel.URL, typeof(UIBasePayApplePanel));
            UIObjectFactory.SetPackageItemExtension(UIBasePopupPanel.URL, typeof(UIBasePopupPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseExchangeGoldPanel.URL, typeof(UIBaseExchangeGoldPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseAddressParts.URL, typeof(UIBaseAddressParts));
            UIObjectFactory.SetPackageItemExtension(UIBaseExchangePanel.URL, typeof(UIBaseExchangePanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseMyOrderParts2.URL, typeof(UIBaseMyOrderParts2));
            UIObjectFactory.SetPackageItemExtension(UIBaseMyOrderParts.URL, typeof(UIBaseMyOrderParts));
        }
    }
}
