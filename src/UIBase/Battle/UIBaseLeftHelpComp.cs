/*
 * Gives typed access to a Battle package component with one button and four further child
 * components. The fields are filled by display-list position once FairyGUI has built the children
 * from the package XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseLeftHelpComp : GComponent
    {
        public const string URL = "ui://0r7ihs5wdbbu4";

        public GButton m_btnShow;
        public GComponent m_btnSet;
        public GComponent m_btnService;
        public GComponent m_btnBaike;
        public GComponent m_btnQuit;
        public UIBaseLeftHelpComp()
        {
        }

        public static UIBaseLeftHelpComp CreateInstance()
        {
            return (UIBaseLeftHelpComp)UIPackage.CreateObject("Battle", "LeftHelpComp");
        }

        public override void ConstructFromXML(XML xml)
        {
            // base.ConstructFromXML has to run first, because it creates the children that
            // GetChildAt reads.
            base.ConstructFromXML(xml);
            // Indices 1 to 5 must match the child order in the package layout. If a child is
            // reordered, or a child of another type takes its slot, the cast throws.
            m_btnShow = (GButton)GetChildAt(1);
            m_btnSet = (GComponent)GetChildAt(2);
            m_btnService = (GComponent)GetChildAt(3);
            m_btnBaike = (GComponent)GetChildAt(4);
            m_btnQuit = (GComponent)GetChildAt(5);
        }
    }
}
