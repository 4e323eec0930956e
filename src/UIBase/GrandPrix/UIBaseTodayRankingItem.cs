/*
 * Typed view of one today-ranking row in the "GrandPrix" package. It caches the row's ranking
 * controller, reward icon and its count, nickname, score and rank text after ConstructFromXML
 * runs.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBaseTodayRankingItem : GComponent
    {
        public const string URL = "ui://8qf5qrooh6ww7";

        public Controller m_Ranking;
        public GLoader m_texRewardIcon;
        public GTextField m_txtCount;
        public GTextField m_txtNickName;
        public GTextField m_txtScore;
        public GTextField m_txtRanking;

        public UIBaseTodayRankingItem() : base() { }

        public static UIBaseTodayRankingItem CreateInstance()
        {
            return (UIBaseTodayRankingItem)UIPackage.CreateObject("GrandPrix", "TodayRankingItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 and children 4 to 6, 8 and 9 are read by position. Children 0 to 3 and
            // 7 carry no field, and any reorder in the layout shifts these indices.
            m_Ranking = GetControllerAt(0);
            m_texRewardIcon = (GLoader)GetChildAt(4);
            m_txtCount = (GTextField)GetChildAt(5);
            m_txtNickName = (GTextField)GetChildAt(6);
            m_txtScore = (GTextField)GetChildAt(8);
            m_txtRanking = (GTextField)GetChildAt(9);
        }
    }
}
