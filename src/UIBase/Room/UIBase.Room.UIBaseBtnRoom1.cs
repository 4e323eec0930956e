/*
 * Wraps the BtnRoom1 button of the Room package. After the base has constructed them, it binds the
 * m_txtOnlineCount text field at child 14, a guide component at child 17 and transition 0.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnRoom1 : GButton
    {
        public const string URL = "ui://6oh2bnb5ixvs2g";

        public FairyGUI.GTextField m_txtOnlineCount;
        public FairyGUI.GComponent m_guide;
        public FairyGUI.Transition m_t0;
        public UIBaseBtnRoom1() : base()
        {
        }

        public static UIBaseBtnRoom1 CreateInstance()
        {
            return (UIBaseBtnRoom1)UIPackage.CreateObject("Room", "BtnRoom1");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 13, 15 and 16 get no field, and both indices break if the package's
            // child order changes.
            this.m_txtOnlineCount = (FairyGUI.GTextField)this.GetChildAt(14);
            this.m_guide = (FairyGUI.GComponent)this.GetChildAt(17);
            this.m_t0 = this.GetTransitionAt(0);
        }
    }
}
