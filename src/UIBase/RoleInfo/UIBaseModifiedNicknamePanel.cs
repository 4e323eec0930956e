/*
 * Exposes the ModifiedNicknamePanel component's children as typed fields, cast by position after
 * the base construction. They include a text input, a tips text field and two buttons.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBaseModifiedNicknamePanel : BasePanel
	{
		public const string URL = "ui://den2pixmauuti";
		public GComponent m_windows;
		public GTextField m_t12;
		public GObject xe;
		public GTextInput m_txtCode;
		public GComponent m_btnUnsetPwdOk;
		public GTextField m_txtTips;
		public GComponent m_btnRechargeBack;

		public static UIBaseModifiedNicknamePanel CreateInstance()
		{
			return (UIBaseModifiedNicknamePanel)UIPackage.CreateObject("RoleInfo","ModifiedNicknamePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Index 0 is skipped, and every index must match the child order in the package layout
			// or the cast throws.
			m_windows = (GComponent)GetChildAt(1);
			m_t12 = (GTextField)GetChildAt(2);
			xe = GetChildAt(3);
			m_txtCode = (GTextInput)GetChildAt(4);
			m_btnUnsetPwdOk = (GComponent)GetChildAt(5);
			m_txtTips = (GTextField)GetChildAt(6);
			m_btnRechargeBack = (GComponent)GetChildAt(7);
		}
	}
}
