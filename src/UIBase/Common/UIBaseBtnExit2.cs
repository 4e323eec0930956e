/*
 * Gives a FairyGUI button from the Common package its own class and keeps a reference to its first
 * controller, which is looked up once the component has been built from its package description.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseBtnExit2 : GButton
    {
        public const string URL = "ui://3vho0ilk94t666f";

        public Controller m_Button;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseBtnExit2()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseBtnExit2 CreateInstance()
        {
            return (UIBaseBtnExit2)UIPackage.CreateObject("Common", "BtnExit2");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is found by position, so reordering controllers in the package changes
            // which one this field holds.
            this.m_Button = base.GetControllerAt(0);
        }
    }
}
