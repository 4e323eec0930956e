/*
 * A button-based entry from the Mail package. It exposes two controllers, title and date texts,
 * and a nested box item, all bound by position after base construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Mail
{
    public class UIBaseMailItem : GButton
    {
        public const string URL = "ui://i7ktbw7zheok1";

        public Controller m_ReadState;
        public Controller m_CtrlHasAttach;
        public GTextField m_txtTitle;
        public GTextField m_txtDate;
        public UIBaseBoxItemRenderer m_item;

        public UIBaseMailItem() { }

        public static UIBaseMailItem CreateInstance()
        {
            return (UIBaseMailItem)UIPackage.CreateObject("Mail", "MailItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            m_ReadState = GetControllerAt(1);
            m_CtrlHasAttach = GetControllerAt(2);
            m_txtTitle = (GTextField)GetChildAt(2);
            m_txtDate = (GTextField)GetChildAt(3);
            // This cast works only if UIBaseBoxItemRenderer was registered before this item was
            // built, as MailBinder.BindAll does.
            m_item = (UIBaseBoxItemRenderer)GetChildAt(6);
        }
    }
}
