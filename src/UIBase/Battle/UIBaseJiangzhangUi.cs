/*
 * Exposes typed handles on a Battle package component: CreateInstance builds it through UIPackage,
 * and ConstructFromXML then binds three text fields and the first transition. Text fields are
 * picked by their position in the display list, so children 4, 7 and 9 must stay text fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseJiangzhangUi : GComponent
    {
        public const string URL = "ui://0r7ihs5wkujw3r";

        public GTextField m_txt;
        public GTextField m_txtMain;
        public GTextField m_allNum;
        public Transition m_t0;
        public UIBaseJiangzhangUi()
        {
        }

        public static UIBaseJiangzhangUi CreateInstance()
        {
            return (UIBaseJiangzhangUi)UIPackage.CreateObject("Battle", "JiangzhangUi");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_txt = (GTextField)GetChildAt(4);
            m_txtMain = (GTextField)GetChildAt(7);
            m_allNum = (GTextField)GetChildAt(9);
            // Transitions are indexed separately from children, so index 0 is the first transition
            // defined on this component.
            m_t0 = GetTransitionAt(0);
        }
    }
}
