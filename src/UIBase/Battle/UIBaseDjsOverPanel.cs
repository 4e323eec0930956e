/*
 * Over panel that binds a controller plus the tips component at child 1 and the main result view
 * at child 2; both casts rely on their classes being registered through BattleBinder.BindAll.
 */
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.Battle
{
	public class UIBaseDjsOverPanel : BasePanel
	{
		public const string URL = "ui://0r7ihs5wpmux2j";

		public Controller m_ctrlPanel;
		public UIBaseDjsGameOverTips m_tips;
		public UIBaseDjsGameOverMainUi m_InfoUi;

		public static UIBaseDjsOverPanel CreateInstance()
		{
			return (UIBaseDjsOverPanel)UIPackage.CreateObject("Battle", "DjsOverPanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_ctrlPanel = GetControllerAt(0);
			m_tips = (UIBaseDjsGameOverTips)GetChildAt(1);
			m_InfoUi = (UIBaseDjsGameOverMainUi)GetChildAt(2);
		}
	}
}
