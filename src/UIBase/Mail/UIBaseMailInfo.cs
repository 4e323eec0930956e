/*
 * A Mail package component that exposes a controller, title and content texts, a reward list with
 * its group, and two buttons as typed fields, bound by index in ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Mail
{
    public class UIBaseMailInfo : GComponent
    {
        public const string URL = "ui://i7ktbw7zm7y415";

        public Controller m_ctrlType;
        public GTextField m_txtContent;
        public GTextField m_txtTitle;
        public GList m_listReward;
        public GGroup m_groupReward;
        public GComponent m_btnDel;
        public GComponent m_btnRev;

        public UIBaseMailInfo() { }

        public static UIBaseMailInfo CreateInstance()
        {
            return (UIBaseMailInfo)UIPackage.CreateObject("Mail", "MailInfo");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are indexed separately from children, so controller 0 and child index 0
            // are different objects.
            m_ctrlType = GetControllerAt(0);
            m_txtContent = (GTextField)GetChildAt(2);
            m_txtTitle = (GTextField)GetChildAt(3);
            m_listReward = (GList)GetChildAt(4);
            m_groupReward = (GGroup)GetChildAt(5);
            m_btnDel = (GComponent)GetChildAt(8);
            m_btnRev = (GComponent)GetChildAt(9);
        }
    }
}
