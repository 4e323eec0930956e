/*
 * Typed view of one Onlinerewards reward entry; ConstructFromXML maps two controllers and five
 * children to fields and leaves the other child indices unbound.
 */
using FairyGUI;
using UnityEngine;

namespace UIBase.Onlinerewards
{
	public class UIBaseRewardItem : GComponent
	{
		public const string URL = "ui://uvrxo3g2ipx08";

		public Controller m_c1;
		public Controller m_cGet;
		public GTextField m_state;
		public GTextField m_title;
		public GLoader m_icon;
		public GGraph m_Particle;
		public GTextField m_txtTime;

		public UIBaseRewardItem()
		{
		}

		public static UIBaseRewardItem CreateInstance()
		{
			return (UIBaseRewardItem)UIPackage.CreateObject("Onlinerewards", "RewardItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_c1 = GetControllerAt(0);
			m_cGet = GetControllerAt(1);
			// Child indices here are sparse, from 3 to 17, so adding or reordering children in the
			// editor shifts them and makes these casts throw or bind the wrong object.
			m_state = (GTextField)GetChildAt(3);
			m_title = (GTextField)GetChildAt(7);
			m_icon = (GLoader)GetChildAt(8);
			m_Particle = (GGraph)GetChildAt(9);
			m_txtTime = (GTextField)GetChildAt(17);
		}
	}
}
