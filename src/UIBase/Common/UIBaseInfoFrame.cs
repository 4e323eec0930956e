/*
 * Gives a Common package frame its own class and caches its close button, which is itself a typed
 * UIBaseBtnExit2.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseInfoFrame : GComponent
    {
        public const string URL = "ui://3vho0ilkmkwy32";

        public UIBaseBtnExit2 m_btnClose;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseInfoFrame()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseInfoFrame CreateInstance()
        {
            return (UIBaseInfoFrame)UIPackage.CreateObject("Common", "InfoFrame");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only child 2 is bound, and it must be a UIBaseBtnExit2. Its own controller field is
            // set while the base call builds it.
            this.m_btnClose = (UIBaseBtnExit2)base.GetChildAt(2);
        }
    }
}
