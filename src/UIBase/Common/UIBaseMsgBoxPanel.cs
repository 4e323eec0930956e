/*
 * Gives a Common package dialog its own panel class and caches two controllers, a full-area graph,
 * title and tip text fields, three buttons and a close button, all by position. These fields are
 * set only in ConstructFromXML, so they stay null until the component has been built.
 */
using System.Runtime.CompilerServices;
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseMsgBoxPanel : BasePanel
    {
        public const string URL = "ui://3vho0ilklgic4b";

        public Controller m_ctrlBtnType;

        public Controller m_CtrlNextShowCb;

        public GGraph m_btnAll;

        public GTextField m_txtTitle;

        public GTextField m_txtTips;

        public GButton m_btnOk;

        public GButton m_btnCancel;

        public GButton m_cbNextNoShow;

        public UIBaseBtnExit2 m_btnClose;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseMsgBoxPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseMsgBoxPanel CreateInstance()
        {
            return (UIBaseMsgBoxPanel)UIPackage.CreateObject("Common", "MsgBoxPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            // The base call must come first because it creates every controller and child that the
            // lookups below read.
            base.ConstructFromXML(xml);
            this.m_ctrlBtnType = base.GetControllerAt(0);
            this.m_CtrlNextShowCb = base.GetControllerAt(1);
            // Children 0, 2, 3, 8 and 10 get no field and can be reached only through GetChildAt.
            this.m_btnAll = (GGraph)base.GetChildAt(1);
            this.m_txtTitle = (GTextField)base.GetChildAt(4);
            this.m_txtTips = (GTextField)base.GetChildAt(5);
            this.m_btnOk = (GButton)base.GetChildAt(6);
            this.m_btnCancel = (GButton)base.GetChildAt(7);
            this.m_cbNextNoShow = (GButton)base.GetChildAt(9);
            // Child 11 must be a UIBaseBtnExit2, whose own controller field has already been set
            // during the base build.
            this.m_btnClose = (UIBaseBtnExit2)base.GetChildAt(11);
        }
    }
}
