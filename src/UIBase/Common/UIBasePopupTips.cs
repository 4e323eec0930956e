/*
 * Gives a Common package dialog its own class and caches one controller, a full-area graph, title
 * and tip text fields, and three buttons by position after construction.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBasePopupTips : GComponent
    {
        public const string URL = "ui://3vho0ilkhv5u2c";

        public Controller m_c1;

        public GGraph m_btnAll;

        public GTextField m_txtTitle;

        public GTextField m_txtTips;

        public GButton m_btnOk;

        public UIBaseBtnExit2 m_btnClose;

        public GButton m_btnCancel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBasePopupTips()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBasePopupTips CreateInstance()
        {
            return (UIBasePopupTips)UIPackage.CreateObject("Common", "PopupTips");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // m_c1 is the only cached controller and sits at index 0.
            this.m_c1 = base.GetControllerAt(0);
            // Positions 1, 4, 5 and 6 hold the same kinds of children as in UIBaseMsgBoxPanel.
            // Indices 0, 2 and 3 get no field.
            this.m_btnAll = (GGraph)base.GetChildAt(1);
            this.m_txtTitle = (GTextField)base.GetChildAt(4);
            this.m_txtTips = (GTextField)base.GetChildAt(5);
            this.m_btnOk = (GButton)base.GetChildAt(6);
            // In this layout the close button is at 7 and cancel is at 8, unlike
            // UIBaseMsgBoxPanel, so the index lists of the two classes are not interchangeable.
            this.m_btnClose = (UIBaseBtnExit2)base.GetChildAt(7);
            this.m_btnCancel = (GButton)base.GetChildAt(8);
        }
    }
}
