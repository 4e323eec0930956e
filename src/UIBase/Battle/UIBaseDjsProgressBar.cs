/*
 * Progress bar subclass that also binds a rank controller, a hero icon loader at child 2 and a
 * hero group at child 9, set after the base progress bar setup.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseDjsProgressBar : GProgressBar
	{
		public Controller m_ctrlRank;
		public GLoader m_heroIco;
		public GGroup m_hero;

		public const string URL = "ui://0r7ihs5wgwv11p";

		public static UIBaseDjsProgressBar CreateInstance()
		{
			return (UIBaseDjsProgressBar)UIPackage.CreateObject("Battle", "DjsProgressBar");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_ctrlRank = GetControllerAt(0);
			m_heroIco = (GLoader)GetChildAt(2);
			m_hero = (GGroup)GetChildAt(9);
		}
	}
}
