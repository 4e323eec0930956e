/*
 * Bomb tip panel whose construction binds its second child as a UIBaseJiangzhangUi and takes its
 * first transition, which requires that class's extension to be registered first.
 */
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.Battle
{
	public class UIBaseBombTipPanel : BasePanel
	{
		public const string URL = "ui://0r7ihs5wfbc812";

		public UIBaseJiangzhangUi m_tips;
		public Transition m_t0;

		public static UIBaseBombTipPanel CreateInstance()
		{
			return (UIBaseBombTipPanel)UIPackage.CreateObject("Battle", "BombTipPanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_tips = (UIBaseJiangzhangUi)GetChildAt(1);
			m_t0 = GetTransitionAt(0);
		}
	}
}
