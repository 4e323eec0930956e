/*
 * Effect component whose only binding is its first transition; CreateInstance casts the created
 * object, so BattleBinder.BindAll must register it first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseEffGuang : GComponent
	{
		public const string URL = "ui://0r7ihs5wjttm3n";

		public Transition m_t0;

		public static UIBaseEffGuang CreateInstance()
		{
			return (UIBaseEffGuang)UIPackage.CreateObject("Battle", "EffGuang");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_t0 = GetTransitionAt(0);
		}
	}
}
