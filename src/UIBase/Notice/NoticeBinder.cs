/*
 * Registers the two Notice classes for their URLs. The panel is keyed by a literal URL string
 * rather than a constant.
 */
using Core.Panel;
using FairyGUI;

namespace UIBase.Notice
{
    public class NoticeBinder
    {
        public NoticeBinder() { }

        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://wq2554yv8hfw3", typeof(UIBaseNoticePanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseNoticeContent.URL, typeof(UIBaseNoticeContent));
        }
    }
}
