/*
 * Tip component whose only binding is its first transition, taken after the base build because
 * transitions are created from the layout there.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseDjsGameOverTips : GComponent
	{
		public Transition m_tipsAnim;

		public const string URL = "ui://0r7ihs5whdk138";

		public static UIBaseDjsGameOverTips CreateInstance()
		{
			return (UIBaseDjsGameOverTips)UIPackage.CreateObject("Battle", "DjsGameOverTips");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_tipsAnim = GetTransitionAt(0);
		}
	}
}
