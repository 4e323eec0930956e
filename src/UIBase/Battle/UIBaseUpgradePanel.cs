/*
 * Wraps a Battle panel made of a close graph and an embedded upgrade view. Both are bound after
 * the base constructs the children.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseUpgradePanel : BasePanel
    {
        public const string URL = "ui://0r7ihs5wsp4w9";

        public GGraph m_btnClose;
        public UIBaseUpgradeView m_view;
        public UIBaseUpgradePanel()
        {
        }

        public static UIBaseUpgradePanel CreateInstance()
        {
            return (UIBaseUpgradePanel)UIPackage.CreateObject("Battle", "UpgradePanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_btnClose = (GGraph)GetChildAt(0);
            // This cast works only if child 1 was created as UIBaseUpgradeView. That happens when
            // its URL is registered as an extension of that type before the panel is built.
            m_view = (UIBaseUpgradeView)GetChildAt(1);
        }
    }
}
