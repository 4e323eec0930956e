/*
 * Gives a Common package button its own class and caches two controllers and three children by
 * position after the component is built. Callers can then switch the controllers, show the red-dot
 * child and write the two text fields without looking anything up again.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseBtnOnlineReward : GButton
    {
        public const string URL = "ui://3vho0ilkze43668";

        public Controller m_ctrlTips;

        public Controller m_ctrlCanRecv;

        public UIBaseRedDot m_icoTips;

        public GTextField m_txtRewardTime;

        public GTextField m_txtTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseBtnOnlineReward()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseBtnOnlineReward CreateInstance()
        {
            return (UIBaseBtnOnlineReward)UIPackage.CreateObject("Common", "BtnOnlineReward");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            // The base build has to run first because it creates the controllers and children that
            // the index lookups below read.
            base.ConstructFromXML(xml);
            this.m_ctrlTips = base.GetControllerAt(0);
            this.m_ctrlCanRecv = base.GetControllerAt(1);
            // Children 0 and 1 get no field. Index 2 must be a UIBaseRedDot and indices 3 and 4
            // must be text fields, or the casts throw InvalidCastException.
            this.m_icoTips = (UIBaseRedDot)base.GetChildAt(2);
            this.m_txtRewardTime = (GTextField)base.GetChildAt(3);
            this.m_txtTime = (GTextField)base.GetChildAt(4);
        }
    }
}
