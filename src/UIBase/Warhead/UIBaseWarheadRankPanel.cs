using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Warhead
{
    public class UIBaseWarheadRankPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://lgv36dn0emdh0";

        public GList m_listRanks;
        public GComponent m_btnBuyWarhead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseWarheadRankPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseWarheadRankPanel CreateInstance()
        {
            return (UIBaseWarheadRankPanel)UIPackage.CreateObject("Warhead", "WarheadRankPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_listRanks = (GList)GetChildAt(1);
            m_btnBuyWarhead = (GComponent)GetChildAt(2);
        }
    }
}
