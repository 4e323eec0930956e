/*
 * Gives a Common package component its own class and caches its text field by position, so callers
 * can set the displayed text directly.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseMarqueeText : GComponent
    {
        public const string URL = "ui://3vho0ilkqjot66z";

        public GTextField m_txtContent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseMarqueeText()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseMarqueeText CreateInstance()
        {
            return (UIBaseMarqueeText)UIPackage.CreateObject("Common", "MarqueeText");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The cast at index 1 throws if the child at that position in the package is not a
            // GTextField.
            this.m_txtContent = (GTextField)base.GetChildAt(1);
        }
    }
}
