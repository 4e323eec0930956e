/*
 * Wraps a Common label component, keeping GLabel's title and icon handling. It binds child 3 as a
 * button after construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseBoxResource1 : GLabel
    {
        public const string URL = "ui://3vho0ilkhl0nr";

        public GButton m_btnAdd;
        public UIBaseBoxResource1()
        {
        }

        public static UIBaseBoxResource1 CreateInstance()
        {
            return (UIBaseBoxResource1)UIPackage.CreateObject("Common", "BoxResource1");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The cast throws unless child 3 is a GButton in the package layout.
            m_btnAdd = (GButton)GetChildAt(3);
        }
    }
}
