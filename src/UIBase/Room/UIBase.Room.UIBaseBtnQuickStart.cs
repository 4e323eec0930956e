/*
 * Wraps the BtnQuickStart button of the Room package and binds its first transition to
 * m_TuoMaSiQuanXuan once the base call has built the component from the XML.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnQuickStart : GButton
    {
        public const string URL = "ui://6oh2bnb5p643u";

        public FairyGUI.Transition m_TuoMaSiQuanXuan;
        public UIBaseBtnQuickStart() : base()
        {
        }

        public static UIBaseBtnQuickStart CreateInstance()
        {
            return (UIBaseBtnQuickStart)UIPackage.CreateObject("Room", "BtnQuickStart");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Read after the base call, because transitions exist only once it returns.
            this.m_TuoMaSiQuanXuan = this.GetTransitionAt(0);
        }
    }
}
