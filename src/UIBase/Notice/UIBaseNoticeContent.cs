/*
 * A Notice package component whose children 1 to 3 are bound as title, content and time texts.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Notice
{
    public class UIBaseNoticeContent : GComponent
    {
        public const string URL = "ui://wq2554yv8hfw5";

        public GTextField m_title;
        public GTextField m_content;
        public GTextField m_txtTime;

        public UIBaseNoticeContent() { }

        public static UIBaseNoticeContent CreateInstance()
        {
            return (UIBaseNoticeContent)UIPackage.CreateObject("Notice", "NoticeContent");
        }

        public override void ConstructFromXML(XML xml)
        {
            // This must come before the lookups, which read the children that the base call
            // creates.
            base.ConstructFromXML(xml);

            m_title = (GTextField)GetChildAt(1);
            m_content = (GTextField)GetChildAt(2);
            m_txtTime = (GTextField)GetChildAt(3);
        }
    }
}
