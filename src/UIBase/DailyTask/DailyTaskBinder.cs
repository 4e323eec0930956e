/*
 * Maps three DailyTask package URLs to their classes in UIObjectFactory. BindAll must run before
 * those components are created, or the CreateInstance casts fail.
 */
using FairyGUI;


namespace UIBase.DailyTask
{
    public class DailyTaskBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseBoxGoods2.URL, typeof(UIBaseBoxGoods2));
            UIObjectFactory.SetPackageItemExtension(UIBaseDailyTaskPanel.URL, typeof(UIBaseDailyTaskPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseDailyTasksPart.URL, typeof(UIBaseDailyTasksPart));
        }
    }
}
