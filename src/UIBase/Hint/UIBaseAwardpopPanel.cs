/*
 * Typed wrapper for the award pop-up in the "Hint" package. It caches the type controller, OK
 * button, item list and title in ConstructFromXML, and CreateInstance relies on HintBinder.BindAll
 * registering URL.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Hint
{
    public class UIBaseAwardpopPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://lpsjm1y4d9o24";
        public Controller m_cType;
        public GComponent m_btnOk;
        public GList m_lstItem;
        public GTextField m_txtTitle;

        public UIBaseAwardpopPanel() : base() { }

        public static UIBaseAwardpopPanel CreateInstance()
        {
            return (UIBaseAwardpopPanel)UIPackage.CreateObject("Hint", "AwardpopPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 2 have no field, so the first lookup starts at index 3.
            m_cType = GetControllerAt(0);
            m_btnOk = (GComponent)GetChildAt(3);
            m_lstItem = (GList)GetChildAt(4);
            m_txtTitle = (GTextField)GetChildAt(5);
        }
    }
}
