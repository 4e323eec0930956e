/*
 * Binds the Room/DantouRank component: one controller, two text fields and a loader, named for a
 * user name, a count and a head icon.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseDantouRank : GComponent
    {
        public const string URL = "ui://6oh2bnb5przy7m";

        public Controller m_ctrlType;
        public GTextField m_txtUserName;
        public GTextField m_txtCount;
        public GLoader m_iconHead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseDantouRank()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseDantouRank CreateInstance()
        {
            return (UIBaseDantouRank)UIPackage.CreateObject("Room", "DantouRank");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controllers are indexed apart from children, so this is the first controller, not
            // child 0.
            m_ctrlType = GetControllerAt(0);
            m_txtUserName = (GTextField)GetChildAt(1);
            m_txtCount = (GTextField)GetChildAt(2);
            // Children 0 and 3 are not bound, and index 4 must stay a GLoader in the package or
            // this cast throws.
            m_iconHead = (GLoader)GetChildAt(4);
        }
    }
}
