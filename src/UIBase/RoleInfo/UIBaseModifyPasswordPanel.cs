/*
 * Gives typed access to the ModifyPasswordPanel component's children, including three text inputs
 * and two buttons. Each field is cast from the child at a fixed position once the base
 * construction has run.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBaseModifyPasswordPanel : BasePanel
	{
		public const string URL = "ui://den2pixmauutm";
		public GComponent m_windows;
		public GComponent m_btnUnsetPwdOk;
		public GComponent m_btnRechargeBack;
		public GTextField m_txtUserName;
		public GTextField m_txtUserName_2;
		public GTextInput m_txtOldPwd;
		public GTextField m_txtUserName_3;
		public GTextInput m_txtNewPwd;
		public GTextField m_txtUserName_4;
		public GTextInput m_txtNewPwd2;
		public GObject xe;

		public static UIBaseModifyPasswordPanel CreateInstance()
		{
			// The cast succeeds only when the package builds this class for the
			// ModifyPasswordPanel component.
			return (UIBaseModifyPasswordPanel)UIPackage.CreateObject("RoleInfo","ModifyPasswordPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Indices 0, 6, 9 and 12 are left unbound. The layout's child order must stay in step
			// with these numbers, since a child of another type makes its cast throw.
			m_windows = (GComponent)GetChildAt(1);
			m_btnUnsetPwdOk = (GComponent)GetChildAt(2);
			m_btnRechargeBack = (GComponent)GetChildAt(3);
			m_txtUserName = (GTextField)GetChildAt(4);
			m_txtUserName_2 = (GTextField)GetChildAt(5);
			m_txtOldPwd = (GTextInput)GetChildAt(7);
			m_txtUserName_3 = (GTextField)GetChildAt(8);
			m_txtNewPwd = (GTextInput)GetChildAt(10);
			m_txtUserName_4 = (GTextField)GetChildAt(11);
			m_txtNewPwd2 = (GTextInput)GetChildAt(13);
			xe = GetChildAt(14);
		}
	}
}
