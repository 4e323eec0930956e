/*
 * Wraps the BtnClassics component of the Room package. Once the base has built them from the XML,
 * it binds the image at child 0, a guide component at child 11 and the first transition to m_t0.
 */
namespace UIBase.Room
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseBtnClassics : GComponent
    {
        public const string URL = "ui://6oh2bnb5rcay6a";

        public FairyGUI.GImage m_btnClassics;
        public FairyGUI.GComponent m_guide;
        public FairyGUI.Transition m_t0;
        public UIBaseBtnClassics() : base()
        {
        }

        public static UIBaseBtnClassics CreateInstance()
        {
            // Returns this type only after RoomBinder.BindAll has registered the address held in
            // URL.
            return (UIBaseBtnClassics)UIPackage.CreateObject("Room", "BtnClassics");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.m_btnClassics = (FairyGUI.GImage)this.GetChildAt(0);
            this.m_guide = (FairyGUI.GComponent)this.GetChildAt(11);
            this.m_t0 = this.GetTransitionAt(0);
        }
    }
}
