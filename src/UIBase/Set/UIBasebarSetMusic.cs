/*
 * Extends GSlider for the Set/barSetMusic resource and exposes the graph at its child 2;
 * UIBaseSetPanel uses two instances, m_barEffect and m_barVolume.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Set
{
    public class UIBasebarSetMusic : GSlider
    {
        public const string URL = "ui://3m08srjwfsae1";

        public GGraph m_btnBar;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBasebarSetMusic()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBasebarSetMusic CreateInstance()
        {
            return (UIBasebarSetMusic)UIPackage.CreateObject("Set", "barSetMusic");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The base GSlider setup runs first, and index 2 must remain a graph in the package
            // for this cast to work.
            m_btnBar = (GGraph)GetChildAt(2);
        }
    }
}
