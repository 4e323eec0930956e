/*
 * Wraps the RoleInfo package's RankLevelHelpPanel and fetches its info frame and list by child
 * index after the base class builds the children from XML.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Core.Panel;

namespace UIBase.RoleInfo
{
	public class UIBaseRankLevelHelpPanel : BasePanel
	{
		public const string URL = "ui://den2pixmmkwyq";
		public GComponent m_frameInfo;
		public GList m_list;

		public static UIBaseRankLevelHelpPanel CreateInstance()
		{
			return (UIBaseRankLevelHelpPanel)UIPackage.CreateObject("RoleInfo","RankLevelHelpPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			m_frameInfo = (GComponent)GetChildAt(1);
			m_list = (GList)GetChildAt(3);
		}
	}
}
