/*
 * Typed wrapper for a Battle panel derived from BasePanel. It exposes a background graph, an info
 * frame and a list. They are read from child slots 0, 1 and 2, in that order, after the base class
 * builds the component tree.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseSwitchVipWeaponPanel : BasePanel
    {
        public const string URL = "ui://0r7ihs5wk5wc16";

        public GGraph m_background;
        public GComponent m_frameInfo;
        public GList m_list;
        public UIBaseSwitchVipWeaponPanel()
        {
        }

        public static UIBaseSwitchVipWeaponPanel CreateInstance()
        {
            return (UIBaseSwitchVipWeaponPanel)UIPackage.CreateObject("Battle", "SwitchVipWeaponPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_background = (GGraph)GetChildAt(0);
            m_frameInfo = (GComponent)GetChildAt(1);
            // GetChildAt throws if fewer than three children exist, so the layout must keep all
            // three slots.
            m_list = (GList)GetChildAt(2);
        }
    }
}
