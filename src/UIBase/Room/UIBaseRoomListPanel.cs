/*
 * Binds the Room/RoomListPanel screen: two controllers and 25 children read by index, several
 * typed as other UIBase wrappers such as UIBaseBtnRoom3, UIBaseFunctionMenu, UIBaseWarheadTip and
 * UIBaseCutSceneAnimation. Those nested wrappers bind their own fields while the base
 * ConstructFromXML builds the children, so their fields are already set when this method reads
 * them. For each typed cast to succeed, that class must be registered as the extension for its
 * resource before this panel is created. The indices follow the package's display order and skip
 * unbound children.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseRoomListPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://6oh2bnb5p6432";

        public Controller m_cType;
        public Controller m_ctrlMenu;
        public UIBaseBtnQuickStart m_btnQuickEnter;
        public GComponent m_Broadcast;
        public UIBaseSmallWarheadRanks m_smallWarheadRenk;
        public GButton m_btnEnterHorn;
        public UIBaseBtnDjs m_btnDjs;
        public UIBaseBtnRoom3 m_Room3;
        public UIBaseBtnRoom2 m_Room2;
        public UIBaseBtnRoom1 m_Room1;
        public UIBaseBtnClassics m_btnClassics;
        public GComponent m_btnMall;
        public GComponent m_btnExchangeMall;
        public GComponent m_btnOnlineReward;
        public UIBaseBtnNewbieGift m_btnNewbieGift;
        public GComponent m_btnDaily;
        public GComponent m_btnActivity;
        public GComponent m_btnVip;
        public GComponent m_btnWarheadInstructions;
        public GComponent m_btnBag;
        public UIBaseFunctionMenu m_IconMenu;
        public GComponent m_btnMail;
        public UIBaseWarheadTip m_WarheadTip;
        public GComponent m_HornWindown;
        public GComponent m_infoBar;
        public GComponent m_ipTips;
        public UIBaseCutSceneAnimation m_cutSceneAnimation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseRoomListPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseRoomListPanel CreateInstance()
        {
            return (UIBaseRoomListPanel)UIPackage.CreateObject("Room", "RoomListPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The meaning of each controller's pages lives in the package; only their order, 0
            // then 1, matters here.
            m_cType = GetControllerAt(0);
            m_ctrlMenu = GetControllerAt(1);
            m_btnQuickEnter = (UIBaseBtnQuickStart)GetChildAt(1);
            m_Broadcast = (GComponent)GetChildAt(6);
            m_smallWarheadRenk = (UIBaseSmallWarheadRanks)GetChildAt(7);
            m_btnEnterHorn = (GButton)GetChildAt(8);
            m_btnDjs = (UIBaseBtnDjs)GetChildAt(9);
            // The three room buttons sit at consecutive indices in reverse order of their names:
            // child 10 is Room3, 11 is Room2 and 12 is Room1.
            m_Room3 = (UIBaseBtnRoom3)GetChildAt(10);
            m_Room2 = (UIBaseBtnRoom2)GetChildAt(11);
            m_Room1 = (UIBaseBtnRoom1)GetChildAt(12);
            m_btnClassics = (UIBaseBtnClassics)GetChildAt(14);
            m_btnMall = (GComponent)GetChildAt(15);
            m_btnExchangeMall = (GComponent)GetChildAt(17);
            m_btnOnlineReward = (GComponent)GetChildAt(18);
            // Indices 21 to 27 are skipped, so adding or removing a child before index 28 shifts
            // every later lookup and breaks these casts.
            m_btnNewbieGift = (UIBaseBtnNewbieGift)GetChildAt(20);
            m_btnDaily = (GComponent)GetChildAt(28);
            m_btnActivity = (GComponent)GetChildAt(29);
            m_btnVip = (GComponent)GetChildAt(30);
            m_btnWarheadInstructions = (GComponent)GetChildAt(31);
            m_btnBag = (GComponent)GetChildAt(32);
            m_IconMenu = (UIBaseFunctionMenu)GetChildAt(34);
            m_btnMail = (GComponent)GetChildAt(35);
            m_WarheadTip = (UIBaseWarheadTip)GetChildAt(36);
            m_HornWindown = (GComponent)GetChildAt(38);
            m_infoBar = (GComponent)GetChildAt(39);
            m_ipTips = (GComponent)GetChildAt(40);
            // Child 41 is the last bound child, and its loader is reached as
            // m_cutSceneAnimation.m_cutSceneAnimation.
            m_cutSceneAnimation = (UIBaseCutSceneAnimation)GetChildAt(41);
        }
    }
}
