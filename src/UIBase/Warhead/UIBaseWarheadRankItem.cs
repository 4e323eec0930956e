using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Warhead
{
    public class UIBaseWarheadRankItem : GComponent
    {
        public const string URL = "ui://lgv36dn0emdh1";

        public Controller m_ctrlType;
        public GTextField m_txtRanking;
        public GLoader m_icoHead;
        public GTextField m_txtUserName;
        public GTextField m_txtSign;
        public GTextField m_txtCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseWarheadRankItem()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseWarheadRankItem CreateInstance()
        {
            return (UIBaseWarheadRankItem)UIPackage.CreateObject("Warhead", "WarheadRankItem");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_ctrlType = GetControllerAt(0);
            m_txtRanking = (GTextField)GetChildAt(1);
            m_icoHead = (GLoader)GetChildAt(2);
            m_txtUserName = (GTextField)GetChildAt(3);
            m_txtSign = (GTextField)GetChildAt(4);
            m_txtCount = (GTextField)GetChildAt(5);
        }
    }
}
