/*
 * Button subclass for the RoleInfo package's RoleHeadComponent that keeps its second controller,
 * fetched by index after the base button is built.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.RoleInfo
{
	public class UIBaseRoleHeadComponent : GButton
	{
		public const string URL = "ui://den2pixmevdxp";
		public Controller m_lock;

		public static UIBaseRoleHeadComponent CreateInstance()
		{
			return (UIBaseRoleHeadComponent)UIPackage.CreateObject("RoleInfo","RoleHeadComponent");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_lock = GetControllerAt(1);
		}
	}
}
