/*
 * Typed wrapper for the pay-success panel in the "Hint" package, exposing its OK button and label
 * text.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Hint
{
    public class UIBasePaysuccessPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://lpsjm1y4d9o23";
        public GComponent m_btnOk;
        public GTextField m_txtLabel;

        public UIBasePaysuccessPanel() : base() { }

        public static UIBasePaysuccessPanel CreateInstance()
        {
            return (UIBasePaysuccessPanel)UIPackage.CreateObject("Hint", "PaysuccessPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 3 have no field; the button and label sit at indices 4 and 5.
            m_btnOk = (GComponent)GetChildAt(4);
            m_txtLabel = (GTextField)GetChildAt(5);
        }
    }
}
