/*
 * Wraps the BtnNewbieGift button of the Room package and binds its first controller and first
 * transition once the base has built them from the XML.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnNewbieGift : GButton
    {
        public const string URL = "ui://6oh2bnb5ma7x6n";

        public FairyGUI.Controller m_Button;
        public FairyGUI.Transition m_t0;
        public UIBaseBtnNewbieGift() : base()
        {
        }

        public static UIBaseBtnNewbieGift CreateInstance()
        {
            return (UIBaseBtnNewbieGift)UIPackage.CreateObject("Room", "BtnNewbieGift");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // This component binds no children, only controller 0 and transition 0.
            this.m_Button = this.GetControllerAt(0);
            this.m_t0 = this.GetTransitionAt(0);
        }
    }
}
