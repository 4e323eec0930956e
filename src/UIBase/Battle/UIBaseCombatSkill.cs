/*
 * Component that binds a tips child at index 1 and two icon loaders at indices 13 and 19,
 * positions that must match the CombatSkill layout or the casts fail.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
	public class UIBaseCombatSkill : GComponent
	{
		public GComponent m_tips;
		public GLoader m_IconSkill;
		public GLoader m_IconSkill_2;

		public const string URL = "ui://0r7ihs5wpmux2l";

		public static UIBaseCombatSkill CreateInstance()
		{
			return (UIBaseCombatSkill)UIPackage.CreateObject("Battle", "CombatSkill");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_tips = (GComponent)GetChildAt(1);
			m_IconSkill = (GLoader)GetChildAt(13);
			m_IconSkill_2 = (GLoader)GetChildAt(19);
		}
	}
}
