/*
 * Registers the four Mail component classes against their package URLs, so FairyGUI builds those
 * items as these types.
 */
using Core.Panel;
using FairyGUI;

namespace UIBase.Mail
{
    public class MailBinder
    {
        public MailBinder() { }

        /// <summary>
        /// Call this before creating any Mail object: CreateInstance and the nested child casts
        /// rely on these registrations.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseMailPanel.URL, typeof(UIBaseMailPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseMailItem.URL, typeof(UIBaseMailItem));
            UIObjectFactory.SetPackageItemExtension(UIBaseBoxItemRenderer.URL, typeof(UIBaseBoxItemRenderer));
            UIObjectFactory.SetPackageItemExtension(UIBaseMailInfo.URL, typeof(UIBaseMailInfo));
        }
    }
}
