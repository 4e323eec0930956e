/*
 * Binds a Battle component that shows a from/to pair. It exposes two loaders and two text fields
 * for the two sides, a separate text field and its first transition. All are taken by fixed child
 * or transition index once the base class has built the tree from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseUpgradeView : GComponent
    {
        public const string URL = "ui://0r7ihs5wsgx011";

        public GTextField m_txt;
        public GLoader m_imgFrom;
        public GLoader m_imgTo;
        public GTextField m_txtFrom;
        public GTextField m_txtTo;
        public Transition m_t0;
        public UIBaseUpgradeView()
        {
        }

        public static UIBaseUpgradeView CreateInstance()
        {
            return (UIBaseUpgradeView)UIPackage.CreateObject("Battle", "UpgradeView");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 to 3, 5 and 6 are left unbound. Only slots 4 and 7 to 10 must keep these
            // exact types.
            m_txt = (GTextField)GetChildAt(4);
            m_imgFrom = (GLoader)GetChildAt(7);
            m_imgTo = (GLoader)GetChildAt(8);
            m_txtFrom = (GTextField)GetChildAt(9);
            m_txtTo = (GTextField)GetChildAt(10);
            m_t0 = GetTransitionAt(0);
        }
    }
}
