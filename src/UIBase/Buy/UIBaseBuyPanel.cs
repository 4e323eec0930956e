/*
 * Typed wrapper for a Buy panel derived from BasePanel. It holds a controller, a user-info
 * component, a list and three tab components. ConstructFromXML fills them after the base builds
 * the tree, reading controller 0 and children 1, 2, 4, 5 and 6.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Buy
{
    public class UIBaseBuyPanel : BasePanel
    {
        public const string URL = "ui://cxw4ciopv74gl";

        public Controller m_cTab;
        public GComponent m_userInfo;
        public GList m_list;
        public GComponent m_btnTabGold;
        public GComponent m_btnTabDiamond;
        public GComponent m_btnTabItem;
        public UIBaseBuyPanel()
        {
        }

        public static UIBaseBuyPanel CreateInstance()
        {
            return (UIBaseBuyPanel)UIPackage.CreateObject("Buy", "BuyPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 comes from the controller list, not the child list. Its index does not
            // conflict with child 0, which stays unbound.
            m_cTab = GetControllerAt(0);
            m_userInfo = (GComponent)GetChildAt(1);
            m_list = (GList)GetChildAt(2);
            // The three tab components occupy consecutive slots 4 to 6. Inserting a child before
            // them in the layout shifts all three and breaks these casts.
            m_btnTabGold = (GComponent)GetChildAt(4);
            m_btnTabDiamond = (GComponent)GetChildAt(5);
            m_btnTabItem = (GComponent)GetChildAt(6);
        }
    }
}
