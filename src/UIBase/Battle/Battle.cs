/*
 * Registers each Battle package component class with FairyGUI, so that creating one of those
 * package items by URL yields the custom class rather than a plain component. These registrations
 * must run before any CreateInstance call, and before any panel that nests these items is built.
 * Each CreateInstance casts the created object to its class, and each ConstructFromXML casts its
 * children to nested classes such as UIBaseBtnAuto.
 */
using FairyGUI;

namespace UIBase.Battle
{
	public class BattleBinder
	{
		/// <summary>
		/// The order of these calls does not matter, because each one only records a URL-to-type
		/// mapping that is read later, when an object is created.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIBaseLeftHelpComp.URL, typeof(UIBaseLeftHelpComp));
			UIObjectFactory.SetPackageItemExtension(UIBaseBtnAuto.URL, typeof(UIBaseBtnAuto));
			UIObjectFactory.SetPackageItemExtension(UIBaseUpgradePanel.URL, typeof(UIBaseUpgradePanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseDjsOverPanel.URL, typeof(UIBaseDjsOverPanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseDjsGameOverTips.URL, typeof(UIBaseDjsGameOverTips));
			UIObjectFactory.SetPackageItemExtension(UIBaseDropDiamond.URL, typeof(UIBaseDropDiamond));
			UIObjectFactory.SetPackageItemExtension(UIBaseBattleHudPanel.URL, typeof(UIBaseBattleHudPanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseDjsProgressBar.URL, typeof(UIBaseDjsProgressBar));
			UIObjectFactory.SetPackageItemExtension(UIBaseDjsHud.URL, typeof(UIBaseDjsHud));
			UIObjectFactory.SetPackageItemExtension(UIBaseDjsGameOverMainUi.URL, typeof(UIBaseDjsGameOverMainUi));
			UIObjectFactory.SetPackageItemExtension(UIBaseCombatSkill.URL, typeof(UIBaseCombatSkill));
			UIObjectFactory.SetPackageItemExtension(UIBaseSwitchVipWeaponPanel.URL, typeof(UIBaseSwitchVipWeaponPanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseVipWeaponItem.URL, typeof(UIBaseVipWeaponItem));
			UIObjectFactory.SetPackageItemExtension(UIBaseUpgradeView.URL, typeof(UIBaseUpgradeView));
			UIObjectFactory.SetPackageItemExtension(UIBaseEffGuang.URL, typeof(UIBaseEffGuang));
			UIObjectFactory.SetPackageItemExtension(UIBaseJiangzhangUi.URL, typeof(UIBaseJiangzhangUi));
			UIObjectFactory.SetPackageItemExtension(UIBaseBombTipPanel.URL, typeof(UIBaseBombTipPanel));
		}
	}
}
