/*
 * Binds a Grand Prix panel from the "GrandPrix" package to typed fields, so panel logic can reach
 * its tabs, ranking lists, labels and apply-cost widgets by name. CreateInstance asks FairyGUI to
 * build the component, and FairyGUI then calls ConstructFromXML, which caches each child by its
 * position in the display list. The fields stay null until that call has run. The casts to
 * UIBasePrixRankingItem, UIBaseWeekChampion and UIBasePrixRankingLabel succeed only if those types
 * are registered as extensions for their URLs before the panel is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBaseGrandPrixPanel : Core.Panel.BasePanel
    {
        /// <summary>
        /// Key that UIObjectFactory.SetPackageItemExtension maps to this type; CreateObject returns
        /// this class only when that mapping exists, otherwise the cast in CreateInstance throws.
        /// </summary>
        public const string URL = "ui://8qf5qrooh6ww2";
        public Controller m_cMainTab;
        public Controller m_cSubTab;
        public GComponent m_userInfoBar;
        public GGroup m_OrderDesc;
        public GList m_listPrixRanking;
        public UIBasePrixRankingItem m_selfRankingInfo;
        public GComponent m_btnSubTabWeek;
        public GComponent m_btnSubTabToday;
        public GGroup m_WeekRanking;
        public UIBaseWeekChampion m_WeekChampion;
        public GList m_listTodayRanking;
        public UIBasePrixRankingLabel m_labWeekRanking;
        public UIBasePrixRankingLabel m_labTodayScore;
        public UIBasePrixRankingLabel m_labTodayRanking;
        public GComponent m_btnApply;
        public GImage m_consumeIcon;
        public GTextField m_txtConsumeCount;
        public GTextField m_txtConsumeTag;
        public GGroup m_GrandPrix;
        public GComponent m_btnTabGrandPrix;
        public GComponent m_btnTabWeekRanking;
        public GComponent m_btnTabHeroRanking;
        public GComponent m_btnTabOrderDesc;
        public GList m_listHeroRanking;

        public UIBaseGrandPrixPanel() : base() { }

        public static UIBaseGrandPrixPanel CreateInstance()
        {
            return (UIBaseGrandPrixPanel)UIPackage.CreateObject("GrandPrix", "GrandPrixPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must come first, because it creates the controllers and children that
            // the indexed lookups below read.
            base.ConstructFromXML(xml);

            // Indices follow child order in the package layout. Gaps such as 0, 1, 3, 4 and 6 are
            // children with no field. Reordering the layout shifts every later index, so a cast
            // either throws InvalidCastException or binds the wrong child.
            m_cMainTab = GetControllerAt(0);
            m_cSubTab = GetControllerAt(1);
            m_userInfoBar = (GComponent)GetChildAt(2);
            m_OrderDesc = (GGroup)GetChildAt(5);
            m_listPrixRanking = (GList)GetChildAt(7);
            m_selfRankingInfo = (UIBasePrixRankingItem)GetChildAt(8);
            m_btnSubTabWeek = (GComponent)GetChildAt(9);
            m_btnSubTabToday = (GComponent)GetChildAt(10);
            m_WeekRanking = (GGroup)GetChildAt(11);
            m_WeekChampion = (UIBaseWeekChampion)GetChildAt(13);
            m_listTodayRanking = (GList)GetChildAt(14);
            m_labWeekRanking = (UIBasePrixRankingLabel)GetChildAt(18);
            m_labTodayScore = (UIBasePrixRankingLabel)GetChildAt(19);
            m_labTodayRanking = (UIBasePrixRankingLabel)GetChildAt(20);
            m_btnApply = (GComponent)GetChildAt(21);
            m_consumeIcon = (GImage)GetChildAt(22);
            m_txtConsumeCount = (GTextField)GetChildAt(23);
            m_txtConsumeTag = (GTextField)GetChildAt(24);
            m_GrandPrix = (GGroup)GetChildAt(25);
            m_btnTabGrandPrix = (GComponent)GetChildAt(28);
            m_btnTabWeekRanking = (GComponent)GetChildAt(29);
            m_btnTabHeroRanking = (GComponent)GetChildAt(30);
            m_btnTabOrderDesc = (GComponent)GetChildAt(31);
            m_listHeroRanking = (GList)GetChildAt(34);
        }
    }
}
