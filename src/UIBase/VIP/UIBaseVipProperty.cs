using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.VIP
{
    public class UIBaseVipProperty : GComponent
    {
        public const string URL = "ui://jgzznhnm9qgm5";

        public Controller m_ctrlBuyGift;
        public GTextField m_txtVIP;
        public GTextField m_txtVIPName;
        public GLoader m_iconTextrun;
        public GTextField m_txtGold;
        public GTextField m_txtMultimedia;
        public GComponent m_btnBuyGiftVIP;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseVipProperty()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseVipProperty CreateInstance()
        {
            return (UIBaseVipProperty)UIPackage.CreateObject("VIP", "VipProperty");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_ctrlBuyGift = GetControllerAt(0);
            m_txtVIP = (GTextField)GetChildAt(1);
            m_txtVIPName = (GTextField)GetChildAt(2);
            m_iconTextrun = (GLoader)GetChildAt(3);
            m_txtGold = (GTextField)GetChildAt(4);
            m_txtMultimedia = (GTextField)GetChildAt(5);
            m_btnBuyGiftVIP = (GComponent)GetChildAt(6);
        }
    }
}
