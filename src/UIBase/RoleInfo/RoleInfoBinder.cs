/*
 * Registers ten RoleInfo package items with FairyGUI's object factory, so creating any of those
 * items yields the matching subclass instead of a plain component. BindAll has to run before those
 * items are created; otherwise the cast in a class's CreateInstance fails.
 */
using FairyGUI;

namespace UIBase.RoleInfo
{
	/// <summary>
	/// 绑定所有扩展UI
	/// </summary>
    public class RoleInfoBinder
    {
		public static void BindAll()
		{
            // Each key must equal the item's URL in the package; the bound classes repeat it as
            // their URL constant.
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmauuti", typeof(UIBaseModifiedNicknamePanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmmkwyr", typeof(UIBaselevelItem));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmprzyz", typeof(UIBaseEditorSignPanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmevdxp", typeof(UIBaseRoleHeadComponent));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmauutj", typeof(UIBaseSelectHeadPanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmauuth", typeof(UIBaseBindPhonePanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixm8okau", typeof(UIBasePassWordSettingsPanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmmkwyq", typeof(UIBaseRankLevelHelpPanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmauutf", typeof(UIBaseRoleInfoPanel));
            UIObjectFactory.SetPackageItemExtension("ui://den2pixmauutm", typeof(UIBaseModifyPasswordPanel));
		}
    }
}
