using FairyGUI;

namespace UIBase.VIP
{
    public class VIPBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseVIPPanel.URL, typeof(UIBaseVIPPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseVipProgress.URL, typeof(UIBaseVipProgress));
            UIObjectFactory.SetPackageItemExtension(UIBaseVipProperty.URL, typeof(UIBaseVipProperty));
        }
    }
}
