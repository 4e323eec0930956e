/*
 * Typed help panel that holds a background graph and a nested help component.
 */
using FairyGUI;
using UnityEngine;
using Core.Panel;

namespace UIBase.Ranking
{
	public class UIBaseRankHelpPanel : BasePanel
	{
		public const string URL = "ui://w8kqyycwyspg2";

		public GGraph m_background;
		public UIBaseHelpCom m_helpCom;

		public UIBaseRankHelpPanel()
		{
		}

		public static UIBaseRankHelpPanel CreateInstance()
		{
			return (UIBaseRankHelpPanel)UIPackage.CreateObject("Ranking", "RankHelpPanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_background = (GGraph)GetChildAt(0);
			// This cast needs UIBaseHelpCom registered by RankingBinder before the panel is
			// created, because the child is instantiated during base construction.
			m_helpCom = (UIBaseHelpCom)GetChildAt(1);
		}
	}
}
