/*
 * Gives typed access to the children of the RoleInfo package's BindPhonePanel component, including
 * four text inputs and three buttons. CreateInstance asks the package to build the component.
 * ConstructFromXML calls the base version first, then binds each field to the child at a fixed
 * position.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBaseBindPhonePanel : BasePanel
	{
		public const string URL = "ui://den2pixmauuth";
		public GComponent m_windows;
		public GComponent m_btnUnsetPwdOk;
		public GComponent m_btnRechargeBack;
		public GTextField m_txtUserName;
		public GComponent m_btnGetCode;
		public GTextField m_txtUserName_2;
		public GTextInput m_txtPhone;
		public GTextField m_txtUserName_3;
		public GTextInput m_txtCode;
		public GTextField m_txtUserName_4;
		public GTextInput m_txtPwd;
		public GTextField m_txtUserName_5;
		public GTextInput m_txtPwd2;
		public GObject xe;

		public static UIBaseBindPhonePanel CreateInstance()
		{
			// The cast succeeds only when the package builds this class for the BindPhonePanel
			// component.
			return (UIBaseBindPhonePanel)UIPackage.CreateObject("RoleInfo","BindPhonePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Indices 0, 6, 8, 11, 14 and 17 stay unbound. Reordering children in the layout
			// shifts every index, and a child of the wrong type makes its cast throw.
			m_windows = (GComponent)GetChildAt(1);
			m_btnUnsetPwdOk = (GComponent)GetChildAt(2);
			m_btnRechargeBack = (GComponent)GetChildAt(3);
			m_txtUserName = (GTextField)GetChildAt(4);
			m_btnGetCode = (GComponent)GetChildAt(5);
			m_txtUserName_2 = (GTextField)GetChildAt(7);
			m_txtPhone = (GTextInput)GetChildAt(9);
			m_txtUserName_3 = (GTextField)GetChildAt(10);
			m_txtCode = (GTextInput)GetChildAt(12);
			m_txtUserName_4 = (GTextField)GetChildAt(13);
			m_txtPwd = (GTextInput)GetChildAt(15);
			m_txtUserName_5 = (GTextField)GetChildAt(16);
			m_txtPwd2 = (GTextInput)GetChildAt(18);
			xe = GetChildAt(19);
		}
	}
}
