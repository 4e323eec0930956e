/*
 * Wraps the BtnRoom2 button of the Room package and binds m_txtOnlineCount at child 12 and
 * transition 0 once the base call has built the children.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnRoom2 : GButton
    {
        public const string URL = "ui://6oh2bnb5ixvs2h";

        public FairyGUI.GTextField m_txtOnlineCount;
        public FairyGUI.Transition m_t0;
        public UIBaseBtnRoom2() : base()
        {
        }

        public static UIBaseBtnRoom2 CreateInstance()
        {
            return (UIBaseBtnRoom2)UIPackage.CreateObject("Room", "BtnRoom2");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Unlike BtnRoom1, this button binds no guide child, and its online-count text sits at
            // index 12 rather than 14.
            this.m_txtOnlineCount = (FairyGUI.GTextField)this.GetChildAt(12);
            this.m_t0 = this.GetTransitionAt(0);
        }
    }
}
