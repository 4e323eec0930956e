/*
 * Wraps the Login package's YonghuxieyiPanel component and keeps typed references to two of its
 * children, looked up by position after construction.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Login
{
    public class UIBaseYonghuxieyiPanel : BasePanel
    {
        public const string URL = "ui://k1v7axzgn62s2k";

        public GComponent m_frameInfo;
        public UIBaseScrollText m_Agreement;

        public UIBaseYonghuxieyiPanel() { }

        public static UIBaseYonghuxieyiPanel CreateInstance()
        {
            return (UIBaseYonghuxieyiPanel)UIPackage.CreateObject("Login", "YonghuxieyiPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            m_frameInfo = (GComponent)GetChildAt(1);
            // Index 3 is the fourth child. The cast works only if UIBaseScrollText was registered
            // for that item before this panel was created.
            m_Agreement = (UIBaseScrollText)GetChildAt(3);
        }
    }
}
