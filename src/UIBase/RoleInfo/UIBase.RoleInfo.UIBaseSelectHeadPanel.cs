/*
 * Binds a FairyGUI panel from the "RoleInfo" package to typed fields: CreateInstance asks
 * UIPackage for "SelectHeadPanel", and ConstructFromXML, once the base has built the children,
 * caches them by index.
 */
namespace UIBase.RoleInfo
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseSelectHeadPanel : BasePanel
    {
        public const string URL = "ui://den2pixmauutj";

        public FairyGUI.GComponent m_windows;
        public FairyGUI.GComponent m_btnUnsetPwdOk;
        public FairyGUI.GComponent m_btnRechargeBack;
        public FairyGUI.GList m_listFace;
        public FairyGUI.GObject xe;
        public UIBaseSelectHeadPanel() : base()
        {
        }

        public static UIBaseSelectHeadPanel CreateInstance()
        {
            return (UIBaseSelectHeadPanel)UIPackage.CreateObject("RoleInfo", "SelectHeadPanel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Must run first, because the children read below exist only after the base builds
            // them.
            base.ConstructFromXML(xml);

            // Children are taken by position, so reordering them in the package layout breaks
            // these casts; child 0 is left unbound.
            this.m_windows = (FairyGUI.GComponent)this.GetChildAt(1);
            this.m_btnUnsetPwdOk = (FairyGUI.GComponent)this.GetChildAt(3);
            this.xe = this.GetChildAt(2);
            this.m_btnRechargeBack = (FairyGUI.GComponent)this.GetChildAt(4);
            this.m_listFace = (FairyGUI.GList)this.GetChildAt(5);
        }
    }
}
