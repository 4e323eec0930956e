/*
 * Binds a button's online-count text and its first transition once FairyGUI has built the button
 * from the Room/BtnRoom3 resource.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseBtnRoom3 : GButton
    {
        public const string URL = "ui://6oh2bnb5ixvs2i";

        public GTextField m_txtOnlineCount;
        public Transition m_t0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseBtnRoom3()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseBtnRoom3 CreateInstance()
        {
            return (UIBaseBtnRoom3)UIPackage.CreateObject("Room", "BtnRoom3");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Index 14 is the child's place in the package's display order, so reordering children
            // there shifts it and makes this cast fail or bind another element.
            m_txtOnlineCount = (GTextField)GetChildAt(14);
            m_t0 = GetTransitionAt(0);
        }
    }
}
