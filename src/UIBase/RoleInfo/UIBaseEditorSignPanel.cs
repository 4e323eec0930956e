/*
 * Wraps the RoleInfo package's EditorSignPanel and caches its window, sign text input and OK
 * button once FairyGUI has built the panel from the package XML.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBaseEditorSignPanel : BasePanel
	{
		public const string URL = "ui://den2pixmprzyz";
		public GComponent m_windows;
		public GTextInput m_txtEditorSign;
		public GComponent m_btnOk;

		public static UIBaseEditorSignPanel CreateInstance()
		{
			return (UIBaseEditorSignPanel)UIPackage.CreateObject("RoleInfo", "EditorSignPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			// These indices follow the item's child order.
			m_windows = (GComponent)GetChildAt(1);
			m_txtEditorSign = (GTextInput)GetChildAt(3);
			m_btnOk = (GComponent)GetChildAt(6);
		}
	}
}
