/*
 * Gives a Common package button its own class and caches one of its controllers after the
 * component is built from the package.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseBtnTab : GButton
    {
        public const string URL = "ui://3vho0ilkgyvp4z";

        public Controller m_cMsg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseBtnTab()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseBtnTab CreateInstance()
        {
            return (UIBaseBtnTab)UIPackage.CreateObject("Common", "BtnTab");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only controller 1 is cached. Controller 0 gets no field here and can be reached only
            // through GetControllerAt.
            this.m_cMsg = base.GetControllerAt(1);
        }
    }
}
