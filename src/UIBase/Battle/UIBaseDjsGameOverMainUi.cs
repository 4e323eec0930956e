/*
 * Game-over result view that binds its text fields, cost icon, exit and continue buttons with
 * their group, and one transition, so that other code can fill and animate it.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseDjsGameOverMainUi : GComponent
	{
		public GTextField m_txtRanking;
		public GTextField m_txtTotalScore;
		public GTextField m_txtAddition;
		public GImage m_consumeIcon;
		public GTextField m_txtContinueDiamond;
		public GComponent m_btnExit;
		public GComponent m_btnContinue;
		public GGroup m_btn;
		public GTextField m_txtTodayMax;
		public GTextField m_txtWeekMax;
		public Transition m_mainUiAnim;

		public const string URL = "ui://0r7ihs5wffns3c";

		public static UIBaseDjsGameOverMainUi CreateInstance()
		{
			return (UIBaseDjsGameOverMainUi)UIPackage.CreateObject("Battle", "DjsGameOverMainUi");
		}

		/// <summary>
		/// Every lookup is by child index, so these children must stay at positions 8 through 28 as
		/// listed; the base call must come first because the children exist only after it.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_txtRanking = (GTextField)GetChildAt(8);
			m_txtTotalScore = (GTextField)GetChildAt(11);
			m_txtAddition = (GTextField)GetChildAt(15);
			m_consumeIcon = (GImage)GetChildAt(18);
			m_txtContinueDiamond = (GTextField)GetChildAt(19);
			m_btnExit = (GComponent)GetChildAt(21);
			m_btnContinue = (GComponent)GetChildAt(22);
			m_btn = (GGroup)GetChildAt(23);
			m_txtTodayMax = (GTextField)GetChildAt(25);
			m_txtWeekMax = (GTextField)GetChildAt(28);
			m_mainUiAnim = GetTransitionAt(0);
		}
	}
}
