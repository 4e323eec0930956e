/*
 * Wraps the BtnDjs button of the Room package. After the base call has built them, it binds the
 * image at child 0, the m_txtDjsTime text field at child 3 and transition 0 to m_t0.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnDjs : GButton
    {
        public const string URL = "ui://6oh2bnb5rcay6b";

        public FairyGUI.GImage m_btnDjs;
        public FairyGUI.GTextField m_txtDjsTime;
        public FairyGUI.Transition m_t0;
        public UIBaseBtnDjs() : base()
        {
        }

        public static UIBaseBtnDjs CreateInstance()
        {
            return (UIBaseBtnDjs)UIPackage.CreateObject("Room", "BtnDjs");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.m_btnDjs = (FairyGUI.GImage)this.GetChildAt(0);
            // Children 1 and 2 get no field, and this index must follow the package's child order.
            this.m_txtDjsTime = (FairyGUI.GTextField)this.GetChildAt(3);
            this.m_t0 = this.GetTransitionAt(0);
        }
    }
}
