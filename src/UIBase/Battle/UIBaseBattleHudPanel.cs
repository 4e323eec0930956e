/*
 * Battle HUD panel that, once built from its package layout, exposes two controllers and selected
 * children as typed fields for other code to use.
 */
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.Battle
{
	public class UIBaseBattleHudPanel : BasePanel
	{
		public const string URL = "ui://0r7ihs5wdbbu2";

		public Controller m_leftHelpShow;
		public Controller m_ctrlMode;
		public GComponent m_DropItemLayer;
		public UIBaseBtnAuto m_autoFire;
		public GButton m_btnOpenDjs;
		public UIBaseLeftHelpComp m_miniMenu;
		public UIBaseDjsHud m_djsHud;
		public GComponent m_btnDailyTask;
		public GComponent m_btnExchangeMall;
		public GComponent m_btnMall;
		public GGroup m_RightBtns;

		public static UIBaseBattleHudPanel CreateInstance()
		{
			return (UIBaseBattleHudPanel)UIPackage.CreateObject("Battle", "BattleHudPanel");
		}

		/// <summary>
		/// Children are fetched by their position in the layout, so indices 2, 4, 7, 10 and 12 are
		/// left unbound; reordering children in the package shifts these positions and makes a cast
		/// throw or bind the wrong object.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_leftHelpShow = GetControllerAt(0);
			m_ctrlMode = GetControllerAt(1);
			m_DropItemLayer = (GComponent)GetChildAt(0);
			m_autoFire = (UIBaseBtnAuto)GetChildAt(1);
			m_btnOpenDjs = (GButton)GetChildAt(3);
			m_miniMenu = (UIBaseLeftHelpComp)GetChildAt(5);
			m_djsHud = (UIBaseDjsHud)GetChildAt(6);
			m_btnDailyTask = (GComponent)GetChildAt(8);
			m_btnExchangeMall = (GComponent)GetChildAt(9);
			m_btnMall = (GComponent)GetChildAt(11);
			m_RightBtns = (GGroup)GetChildAt(13);
		}
	}
}
