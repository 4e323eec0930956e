using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.VIP
{
    public class UIBaseVipProgress : GComponent
    {
        public const string URL = "ui://jgzznhnm9qgm4";

        public GTextField m_txtVipBeforeLevel;
        public GTextField m_txtVipNextLevel;
        public GTextField m_txtDescriptionVIP;
        public GComponent m_ProgressVIP;
        public GComponent m_btnBuyVIP;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseVipProgress()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseVipProgress CreateInstance()
        {
            return (UIBaseVipProgress)UIPackage.CreateObject("VIP", "VipProgress");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_txtVipBeforeLevel = (GTextField)GetChildAt(1);
            m_txtVipNextLevel = (GTextField)GetChildAt(2);
            m_txtDescriptionVIP = (GTextField)GetChildAt(3);
            m_ProgressVIP = (GComponent)GetChildAt(4);
            m_btnBuyVIP = (GComponent)GetChildAt(5);
        }
    }
}
