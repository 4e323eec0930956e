/*
 * Gives a Common package button its own class and caches its first controller once the base build
 * has created it.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseImageBtn : GButton
    {
        public const string URL = "ui://3vho0ilkhln251";

        public Controller m_cMsg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseImageBtn()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseImageBtn CreateInstance()
        {
            return (UIBaseImageBtn)UIPackage.CreateObject("Common", "ImageBtn");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The controller lookup depends on the base call above, because controllers do not
            // exist before it.
            this.m_cMsg = base.GetControllerAt(0);
        }
    }
}
