/*
 * Gives a Common package component its own class and caches its first transition so callers can
 * play it.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseRedDot : GComponent
    {
        public const string URL = "ui://3vho0ilkdf3e31";

        public Transition m_t0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseRedDot()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseRedDot CreateInstance()
        {
            return (UIBaseRedDot)UIPackage.CreateObject("Common", "RedDot");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The transition exists only after the base call, so this lookup must stay below it.
            this.m_t0 = base.GetTransitionAt(0);
        }
    }
}
