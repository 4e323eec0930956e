/*
 * Binds the VIP/VIPPanel screen: a UIBaseVipProgress child, a list, two components named for back
 * and next, and a top bar. All are read by index in ConstructFromXML after the base class builds
 * the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.VIP
{
    public class UIBaseVIPPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://jgzznhnm9qgm3";

        public UIBaseVipProgress m_UpLevenVIP;
        public GList m_VIPList;
        public GComponent m_btnBefore;
        public GComponent m_btnNext;
        public GComponent m_UserInfoTopBar;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseVIPPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseVIPPanel CreateInstance()
        {
            return (UIBaseVIPPanel)UIPackage.CreateObject("VIP", "VIPPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 to 5 and 10 are not bound. Index 6 must be the progress component, and
            // this cast succeeds only if UIBaseVipProgress is registered as its extension.
            m_UpLevenVIP = (UIBaseVipProgress)GetChildAt(6);
            m_VIPList = (GList)GetChildAt(7);
            m_btnBefore = (GComponent)GetChildAt(8);
            m_btnNext = (GComponent)GetChildAt(9);
            m_UserInfoTopBar = (GComponent)GetChildAt(11);
        }
    }
}
