/*
 * Typed view of a ranking award row: after the base builds the component, one controller and two
 * text fields are bound by their index.
 */
using FairyGUI;
using UnityEngine;

namespace UIBase.Ranking
{
	public class UIBaseRankAwardItem : GComponent
	{
		public const string URL = "ui://w8kqyycwrsxc1v";

		public Controller m_cAwardType;
		public GTextField m_txtRank;
		public GTextField m_txtAwardCount;


		public UIBaseRankAwardItem()
		{
		}

		public static UIBaseRankAwardItem CreateInstance()
		{
			return (UIBaseRankAwardItem)UIPackage.CreateObject("Ranking", "RankAwardItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_cAwardType = GetControllerAt(0);
			m_txtRank = (GTextField)GetChildAt(2);
			// Children 0 and 1 exist but are left unbound.
			m_txtAwardCount = (GTextField)GetChildAt(3);
		}
	}
}
