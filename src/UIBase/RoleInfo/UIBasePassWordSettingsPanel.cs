/*
 * Maps the PassWordSettingsPanel component's children to typed fields, cast by position after the
 * base construction. They cover two buttons, an error text field, three text inputs and a back
 * button.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBasePassWordSettingsPanel : BasePanel
	{
		public const string URL = "ui://den2pixm8okau";
		public GComponent m_windows;
		public GComponent m_btnSetPwd;
		public GComponent m_btnGetCode;
		public GTextField m_txtError;
		public GTextInput m_txtPwd1;
		public GTextInput m_txtPwd2;
		public GTextInput m_txtCode;
		public GComponent m_btnRechargeBack;

		public static UIBasePassWordSettingsPanel CreateInstance()
		{
			return (UIBasePassWordSettingsPanel)UIPackage.CreateObject("RoleInfo","PassWordSettingsPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			// After index 1 the binding jumps to 8, leaving 0 and 2 to 7 unbound. Any change to
			// the child order needs these indices updated.
			m_windows = (GComponent)GetChildAt(1);
			m_btnSetPwd = (GComponent)GetChildAt(8);
			m_btnGetCode = (GComponent)GetChildAt(9);
			m_txtError = (GTextField)GetChildAt(10);
			m_txtPwd1 = (GTextInput)GetChildAt(11);
			m_txtPwd2 = (GTextInput)GetChildAt(12);
			m_txtCode = (GTextInput)GetChildAt(13);
			m_btnRechargeBack = (GComponent)GetChildAt(14);
		}
	}
}
