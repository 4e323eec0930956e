/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UIBase.Common;

namespace UIBase.GemMall
{
	/// <summary>
	/// Exposes two controllers, four lists and several buttons of the GemMall main panel. All of
	/// them are null before ConstructFromXML.
	/// </summary>
	public class UIBaseGemMallPanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://rs3ollz0hl0n28";
		
        public FairyGUI.Controller m_cTab;
        public FairyGUI.Controller m_cSubTab;
		public FairyGUI.GList m_lstGoods;
		public FairyGUI.GList m_lstPengdings;
		public FairyGUI.GList m_lstOrders;
		public FairyGUI.GList m_lstHistorys;
		public FairyGUI.GComponent m_btnToday;
		public FairyGUI.GComponent m_btnHistory;
		public FairyGUI.GComponent m_banner;
		public FairyGUI.GComponent m_btnTabMall;
		public FairyGUI.GComponent m_btnTabPending;
		public FairyGUI.GComponent m_btnTabOrder;
		public FairyGUI.GComponent m_btnTabHistory;
		
		public static UIBaseGemMallPanel CreateInstance()
		{
		    // Returns this type only when URL has been registered to it through
		    // UIObjectFactory.SetPackageItemExtension. Without that, the cast fails.
		    return (UIBaseGemMallPanel)UIPackage.CreateObject("GemMall","GemMallPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			// This call must come first, because it builds the children and controllers that the
			// lookups below read by index.
			base.ConstructFromXML(xml);

            // Controllers are read by their position in the component's own controller list. That
            // list is separate from the child indices used further down.
            m_cTab = GetControllerAt(0);
            m_cSubTab = GetControllerAt(1);
            // Child indices follow display-list order, so reordering children in the component
            // shifts every index. The children between bound indices, such as 3 to 11, are left
            // unbound.
            m_lstGoods = (FairyGUI.GList)GetChildAt(1);
            m_lstPengdings = (FairyGUI.GList)GetChildAt(2);
            m_lstOrders = (FairyGUI.GList)GetChildAt(12);
            m_lstHistorys = (FairyGUI.GList)GetChildAt(23);
            m_btnToday = (FairyGUI.GComponent)GetChildAt(24);
            m_btnHistory = (FairyGUI.GComponent)GetChildAt(26);
            m_banner = (FairyGUI.GComponent)GetChildAt(28);
            m_btnTabMall = (FairyGUI.GComponent)GetChildAt(30);
            m_btnTabPending = (FairyGUI.GComponent)GetChildAt(31);
            m_btnTabOrder = (FairyGUI.GComponent)GetChildAt(32);
            m_btnTabHistory = (FairyGUI.GComponent)GetChildAt(33);

		}
	}
}
