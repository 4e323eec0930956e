/*
 * Gives a Common package slider its own GSlider subclass and caches its background image by
 * position after the slider is built.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseSliderNum : GSlider
    {
        public const string URL = "ui://3vho0ilkjs854j";

        public GImage m_bg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseSliderNum()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseSliderNum CreateInstance()
        {
            return (UIBaseSliderNum)UIPackage.CreateObject("Common", "SliderNum");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 must be a GImage or the cast throws. The slider's own parts are set up by
            // the base call, not here.
            this.m_bg = (GImage)base.GetChildAt(0);
        }
    }
}
