/*
 * Button subclass that binds its first controller and transition after the base build; the cast in
 * CreateInstance needs BattleBinder.BindAll to have run.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseBtnAuto : GButton
	{
		public const string URL = "ui://0r7ihs5wc56t3g";

		public Controller m_Button;
		public Transition m_t0;

		public static UIBaseBtnAuto CreateInstance()
		{
			return (UIBaseBtnAuto)UIPackage.CreateObject("Battle", "BtnAuto");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_Button = GetControllerAt(0);
			m_t0 = GetTransitionAt(0);
		}
	}
}
