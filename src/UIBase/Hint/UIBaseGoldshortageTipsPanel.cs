/*
 * Typed wrapper for a tips panel in the "Hint" package, holding a frame, two tip text fields and
 * OK and close buttons. ConstructFromXML resolves each of them by position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Hint
{
    public class UIBaseGoldshortageTipsPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://lpsjm1y4d9o25";
        public GComponent m_frameInfo;
        public GTextField m_txtTips;
        public GTextField m_txtTips_2;
        public GComponent m_btnOk;
        public GComponent m_btnClose;

        public UIBaseGoldshortageTipsPanel() : base() { }

        public static UIBaseGoldshortageTipsPanel CreateInstance()
        {
            return (UIBaseGoldshortageTipsPanel)UIPackage.CreateObject("Hint", "GoldshortageTipsPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            // This must precede the lookups, because the children exist only after the base call.
            base.ConstructFromXML(xml);

            m_frameInfo = (GComponent)GetChildAt(1);
            m_txtTips = (GTextField)GetChildAt(2);
            // Child 3 is skipped, so the second tip field reads index 4.
            m_txtTips_2 = (GTextField)GetChildAt(4);
            m_btnOk = (GComponent)GetChildAt(5);
            m_btnClose = (GComponent)GetChildAt(6);
        }
    }
}
