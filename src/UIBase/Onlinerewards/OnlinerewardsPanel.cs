/*
 * Exposes the Onlinerewards panel as a typed BasePanel: CreateInstance asks the package for it,
 * and ConstructFromXML binds three children by their position.
 */
using FairyGUI;
using UnityEngine;
using Core.Panel;

namespace UIBase.Onlinerewards
{
	public class UIBaseOnlinerewardsPanel : BasePanel
	{
		public const string URL = "ui://uvrxo3g2pe8z2";

		public GComponent m_windows;
		public GComponent m_btnLingQu;
		public GList m_listRewards;

		public UIBaseOnlinerewardsPanel()
		{
		}

		public static UIBaseOnlinerewardsPanel CreateInstance()
		{
			// The cast holds only if OnlinerewardsBinder.BindAll registered this URL first;
			// otherwise CreateObject returns a plain component and the cast throws.
			return (UIBaseOnlinerewardsPanel)UIPackage.CreateObject("Onlinerewards", "OnlinerewardsPanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_windows = (GComponent)GetChildAt(1);
			m_btnLingQu = (GComponent)GetChildAt(2);
			m_listRewards = (GList)GetChildAt(3);
		}
	}
}
