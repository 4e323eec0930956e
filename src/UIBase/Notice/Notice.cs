/*
 * Exposes the Notice package's NoticePanel as a typed BasePanel, whose controller and child fields
 * are bound by index once the base class has built its children.
 */
using FairyGUI;
using UnityEngine;
using Core.Panel;

namespace UIBase.Notice
{
    public class UIBaseNoticePanel : BasePanel
	{
		public const string URL = "ui://wq2554yv8hfw3";

		public Controller m_c1;
		public GComponent m_frameInfo;
		public GList m_list;
		public GTextField m_title;

		public UIBaseNoticePanel()
		{
		}

		public static UIBaseNoticePanel CreateInstance()
		{
			return (UIBaseNoticePanel)UIPackage.CreateObject("Notice", "NoticePanel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			m_c1 = GetControllerAt(0);
			// Assignment order does not matter here, but each index must match the child's
			// position and type or the cast throws.
			m_title = (GTextField)GetChildAt(5);
			m_list = (GList)GetChildAt(3);
			m_frameInfo = (GComponent)GetChildAt(1);
		}
	}
}
