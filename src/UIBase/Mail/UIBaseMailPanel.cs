/*
 * A Mail package panel that exposes a controller, a window component, a count text, the nested
 * UIBaseMailInfo and a list, all bound by index after base construction.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Mail
{
    public class UIBaseMailPanel : BasePanel
    {
        public const string URL = "ui://i7ktbw7zheok0";

        public Controller m_ctrlNoMail;
        public GComponent m_windows;
        public GTextField m_txtMailNum;
        public UIBaseMailInfo m_mailInfo;
        public GList m_listMail;

        public UIBaseMailPanel() { }

        public static UIBaseMailPanel CreateInstance()
        {
            return (UIBaseMailPanel)UIPackage.CreateObject("Mail", "MailPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            m_ctrlNoMail = GetControllerAt(0);
            m_windows = (GComponent)GetChildAt(1);
            m_txtMailNum = (GTextField)GetChildAt(4);
            // This needs UIBaseMailInfo registered beforehand, which MailBinder.BindAll does.
            // Otherwise the child is a plain GComponent and the cast throws.
            m_mailInfo = (UIBaseMailInfo)GetChildAt(5);
            m_listMail = (GList)GetChildAt(8);
        }
    }
}
