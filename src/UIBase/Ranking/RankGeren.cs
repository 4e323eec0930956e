/*
 * Typed view of the RankGeren ranking row, which UIBaseRankingPanel also embeds as m_self;
 * ConstructFromXML binds two controllers and eight children by position.
 */
using FairyGUI;
using UnityEngine;

namespace UIBase.Ranking
{
	public class UIBaseRankGeren : GComponent
	{
		public const string URL = "ui://w8kqyycworsbt";

		public Controller m_cType;
		public Controller m_cRank;
		public GLoader m_texHeadIcon;
		public GTextField m_txtNickName;
		public GLoader m_texRankIcon;
		public GTextField m_txtRankName;
		public GTextField m_txtPoint;
		public GLoader m_texRanking;
		public GTextField m_txtRanking;
		public GTextField m_txtUserId;

		public UIBaseRankGeren()
		{
		}

		public static UIBaseRankGeren CreateInstance()
		{
			return (UIBaseRankGeren)UIPackage.CreateObject("Ranking", "RankGeren");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_cType = GetControllerAt(0);
			m_cRank = GetControllerAt(1);
			// These indices differ from UIBaseRankQuanqu's even though the field names match, so
			// the two classes cannot share binding code; the head icon is child 2 here and child 3
			// there.
			m_texHeadIcon = (GLoader)GetChildAt(2);
			m_txtNickName = (GTextField)GetChildAt(4);
			m_texRankIcon = (GLoader)GetChildAt(6);
			m_txtRankName = (GTextField)GetChildAt(7);
			m_txtPoint = (GTextField)GetChildAt(8);
			m_texRanking = (GLoader)GetChildAt(9);
			m_txtRanking = (GTextField)GetChildAt(11);
			m_txtUserId = (GTextField)GetChildAt(12);
		}
	}
}
