/*
 * Gives another Common package button its own class, built the same way as UIBaseImageBtn, and
 * caches its first controller after construction.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseImageBtn2 : GButton
    {
        public const string URL = "ui://3vho0ilkjmqv65z";

        public Controller m_cMsg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseImageBtn2()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseImageBtn2 CreateInstance()
        {
            return (UIBaseImageBtn2)UIPackage.CreateObject("Common", "ImageBtn2");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller index 0 is positional, so adding a controller ahead of it in the package
            // changes what m_cMsg refers to.
            this.m_cMsg = base.GetControllerAt(0);
        }
    }
}
