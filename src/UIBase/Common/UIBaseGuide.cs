/*
 * Gives a Common package label its own class and caches its first controller and its first
 * transition after construction, so callers can switch the controller and play the transition.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseGuide : GLabel
    {
        public const string URL = "ui://3vho0ilkr39g66m";

        public Controller m_cType;

        public Transition m_t0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseGuide()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseGuide CreateInstance()
        {
            return (UIBaseGuide)UIPackage.CreateObject("Common", "Guide");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.m_cType = base.GetControllerAt(0);
            // Transitions are numbered separately from controllers, which is why both lookups use
            // index 0.
            this.m_t0 = base.GetTransitionAt(0);
        }
    }
}
