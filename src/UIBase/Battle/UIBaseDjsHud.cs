/*
 * HUD component exposing a nested progress bar and text fields for bullet count and score; child 0
 * is cast to UIBaseDjsProgressBar, so that extension must be registered before this is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseDjsHud : GComponent
	{
		public const string URL = "ui://0r7ihs5wgwv11o";

		public UIBaseDjsProgressBar m_processBar;
		public GTextField m_txtBulletCount;
		public GTextField m_txtScore;

		public static UIBaseDjsHud CreateInstance()
		{
			return (UIBaseDjsHud)UIPackage.CreateObject("Battle", "DjsHud");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_processBar = (UIBaseDjsProgressBar)GetChildAt(0);
			m_txtBulletCount = (GTextField)GetChildAt(5);
			m_txtScore = (GTextField)GetChildAt(6);
		}
	}
}
