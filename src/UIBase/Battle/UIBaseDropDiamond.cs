/*
 * Diamond drop effect component that binds a background image at child 0, a diamond image at child
 * 1 and its first transition, with the indices tied to the layout order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseDropDiamond : GComponent
	{
		public const string URL = "ui://0r7ihs5w6yev1l";

		public GImage m_light_bg;
		public GImage m_diamond;
		public Transition m_t0;

		public static UIBaseDropDiamond CreateInstance()
		{
			return (UIBaseDropDiamond)UIPackage.CreateObject("Battle", "DropDiamond");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_light_bg = (GImage)GetChildAt(0);
			m_diamond = (GImage)GetChildAt(1);
			m_t0 = GetTransitionAt(0);
		}
	}
}
