/*
 * Typed main ranking panel whose ConstructFromXML binds two controllers and eleven children by
 * index, including a nested UIBaseRankGeren stored in m_self and two lists.
 */
using FairyGUI;
using UnityEngine;
using Core.Panel;

namespace UIBase.Ranking
{
	public class UIBaseRankingPanel : BasePanel
	{
		public const string URL = "ui://w8kqyycwyspg4";

		public Controller m_cTab;
		public Controller m_cSubTab;
		public GComponent m_baseInfo;
		public GComponent m_btnGold;
		public GComponent m_btnMilitaryRank;
		public GList m_lstRank;
		public GComponent m_btnReward;
		public GTextField m_txtPastRank;
		public GTextField m_txtRemainTime;
		public UIBaseRankGeren m_self;
		public GList m_listAward;
		public GComponent m_btnHelp;
		public GComponent m_btnNext;

		public UIBaseRankingPanel()
		{
		}

		public static UIBaseRankingPanel CreateInstance()
		{
			return (UIBaseRankingPanel)UIPackage.CreateObject("Ranking", "RankingPanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_cTab = GetControllerAt(0);
			m_cSubTab = GetControllerAt(1);
			// Child 0 and the gaps at 2, 5, 7 through 13, 16 and 17 are not bound.
			m_baseInfo = (GComponent)GetChildAt(1);
			m_btnGold = (GComponent)GetChildAt(3);
			m_btnMilitaryRank = (GComponent)GetChildAt(4);
			m_lstRank = (GList)GetChildAt(6);
			m_btnReward = (GComponent)GetChildAt(14);
			m_txtPastRank = (GTextField)GetChildAt(15);
			m_txtRemainTime = (GTextField)GetChildAt(18);
			// Index 19 must be created as UIBaseRankGeren, which holds only when
			// RankingBinder.BindAll ran before this panel was built; otherwise the cast throws.
			m_self = (UIBaseRankGeren)GetChildAt(19);
			m_listAward = (GList)GetChildAt(20);
			m_btnHelp = (GComponent)GetChildAt(21);
			m_btnNext = (GComponent)GetChildAt(22);
		}
	}
}
