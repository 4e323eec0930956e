/*
 * Wraps the Room/SmallWarheadRanks component and exposes the list at its child 1.
 * UIBaseRoomListPanel holds it as m_smallWarheadRenk.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseSmallWarheadRanks : GComponent
    {
        public const string URL = "ui://6oh2bnb5odls7b";

        public GList m_listRank;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseSmallWarheadRanks()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseSmallWarheadRanks CreateInstance()
        {
            return (UIBaseSmallWarheadRanks)UIPackage.CreateObject("Room", "SmallWarheadRanks");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is left unbound, and index 1 must be a GList in the package for this cast to
            // work.
            m_listRank = (GList)GetChildAt(1);
        }
    }
}
