/*
 * Wraps the levelItem component of the RoleInfo package and exposes its name text, rank-point text
 * and level icon loader as fields, which are filled in ConstructFromXML after the base has built
 * the children.
 */
namespace UIBase.RoleInfo
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaselevelItem : GComponent
    {
        public const string URL = "ui://den2pixmmkwyr";

        public FairyGUI.GTextField m_txtName;
        public FairyGUI.GTextField m_txtRankPoint;
        public FairyGUI.GLoader m_iconLevel;
        public UIBaselevelItem() : base()
        {
        }

        public static UIBaselevelItem CreateInstance()
        {
            return (UIBaselevelItem)UIPackage.CreateObject("RoleInfo", "levelItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 gets no field, and indices 1 to 3 must match the package's display order.
            this.m_txtName = (FairyGUI.GTextField)this.GetChildAt(1);
            this.m_txtRankPoint = (FairyGUI.GTextField)this.GetChildAt(2);
            this.m_iconLevel = (FairyGUI.GLoader)this.GetChildAt(3);
        }
    }
}
