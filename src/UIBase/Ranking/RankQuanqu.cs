/*
 * Typed view of the RankQuanqu ranking row, with the same fields as UIBaseRankGeren but bound from
 * a different child layout.
 */
using FairyGUI;
using UnityEngine;

namespace UIBase.Ranking
{
	public class UIBaseRankQuanqu : GComponent
	{
		public const string URL = "ui://w8kqyycworsbs";

		public Controller m_cType;
		public Controller m_cRank;
		public GLoader m_texRanking;
		public GLoader m_texHeadIcon;
		public GTextField m_txtNickName;
		public GLoader m_texRankIcon;
		public GTextField m_txtRankName;
		public GTextField m_txtPoint;
		public GTextField m_txtUserId;
		public GTextField m_txtRanking;

		public UIBaseRankQuanqu()
		{
		}

		public static UIBaseRankQuanqu CreateInstance()
		{
			return (UIBaseRankQuanqu)UIPackage.CreateObject("Ranking", "RankQuanqu");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_cType = GetControllerAt(0);
			m_cRank = GetControllerAt(1);
			// Here the ranking loader is child 2 and the ranking text is child 12, while the
			// user-ID text at 9 comes before it; the skipped indices 4, 10 and 11 are left
			// unbound.
			m_texRanking = (GLoader)GetChildAt(2);
			m_texHeadIcon = (GLoader)GetChildAt(3);
			m_txtNickName = (GTextField)GetChildAt(5);
			m_texRankIcon = (GLoader)GetChildAt(6);
			m_txtRankName = (GTextField)GetChildAt(7);
			m_txtPoint = (GTextField)GetChildAt(8);
			m_txtUserId = (GTextField)GetChildAt(9);
			m_txtRanking = (GTextField)GetChildAt(12);
		}
	}
}
