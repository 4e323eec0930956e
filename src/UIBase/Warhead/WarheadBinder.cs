using FairyGUI;

namespace UIBase.Warhead
{
    public class WarheadBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseWarheadRankPanel.URL, typeof(UIBaseWarheadRankPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseWarheadRankItem.URL, typeof(UIBaseWarheadRankItem));
        }
    }
}
