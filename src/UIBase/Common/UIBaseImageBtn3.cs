/*
 * Gives a Common package button its own class and caches its first controller and two nested
 * custom children: a red dot and a tips component. The nested children are built during the base
 * call before they are cast here.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseImageBtn3 : GButton
    {
        public const string URL = "ui://3vho0ilkjqzq663";

        public Controller m_cMsg;

        public UIBaseRedDot m_icoTips;

        public UIBaseTips m_tips;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseImageBtn3()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseImageBtn3 CreateInstance()
        {
            return (UIBaseImageBtn3)UIPackage.CreateObject("Common", "ImageBtn3");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.m_cMsg = base.GetControllerAt(0);
            // Children 1 and 2 must be the matching custom classes, or the casts throw. Child 0
            // gets no field.
            this.m_icoTips = (UIBaseRedDot)base.GetChildAt(1);
            this.m_tips = (UIBaseTips)base.GetChildAt(2);
        }
    }
}
