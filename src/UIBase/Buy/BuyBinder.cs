/*
 * Registers the two Buy package URLs so that FairyGUI creates UIBaseBuyPanel and UIBaseBuyCurrency
 * for them. BindAll must run before either resource is created.
 */
using FairyGUI;

namespace UIBase.Buy
{
    public class BuyBinder
    {
        public BuyBinder()
        {
        }

        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://cxw4ciopv74gl", typeof(UIBaseBuyPanel));
            UIObjectFactory.SetPackageItemExtension("ui://cxw4ciopv74gs", typeof(UIBaseBuyCurrency));
        }
    }
}
