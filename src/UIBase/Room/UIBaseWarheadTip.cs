/*
 * Wraps the Room/WarheadTip component, exposing only its first transition and none of its
 * children; UIBaseRoomListPanel binds it as child 36.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseWarheadTip : GComponent
    {
        public const string URL = "ui://6oh2bnb5szgv85";

        public Transition m_t0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseWarheadTip()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseWarheadTip CreateInstance()
        {
            return (UIBaseWarheadTip)UIPackage.CreateObject("Room", "WarheadTip");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // This reads the first transition defined on the component, so the resource must
            // define at least one.
            m_t0 = GetTransitionAt(0);
        }
    }
}
