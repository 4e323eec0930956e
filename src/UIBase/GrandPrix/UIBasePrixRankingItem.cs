/*
 * Typed view of a Grand Prix ranking row, which UIBaseGrandPrixPanel also uses as its self-ranking
 * entry. ConstructFromXML caches one controller, the rank, name, medal, score and VIP text, two
 * loaders and a reward component.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBasePrixRankingItem : GComponent
    {
        public const string URL = "ui://8qf5qrooh6ww5";
        public Controller m_cType;
        public GTextField m_txtRanking;
        public GLoader m_texHeadIcon;
        public GTextField m_txtNickName;
        public GLoader m_texMedalIcon;
        public GTextField m_txtMedalName;
        public GTextField m_txtScore;
        public GTextField m_txtVipLv;
        public GComponent m_Reward;

        public UIBasePrixRankingItem() : base() { }

        public static UIBasePrixRankingItem CreateInstance()
        {
            return (UIBasePrixRankingItem)UIPackage.CreateObject("GrandPrix", "PrixRankingItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 is cached so callers can switch the row's page. Children 0 to 5, 11 and
            // 14 have no field, so the indices used here must track the layout order exactly.
            m_cType = GetControllerAt(0);
            m_txtRanking = (GTextField)GetChildAt(6);
            m_texHeadIcon = (GLoader)GetChildAt(7);
            m_txtNickName = (GTextField)GetChildAt(8);
            m_texMedalIcon = (GLoader)GetChildAt(9);
            m_txtMedalName = (GTextField)GetChildAt(10);
            m_txtScore = (GTextField)GetChildAt(12);
            m_txtVipLv = (GTextField)GetChildAt(13);
            m_Reward = (GComponent)GetChildAt(15);
        }
    }
}
