/*
 * Typed wrapper for one give-record entry that caches its first controller and four text fields
 * once FairyGUI has built it from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseGiveRecord: GComponent
	{
		public const string URL = "ui://1pj4gxg9przy10";

		public Controller m_cType;
		public GTextField m_txtUserName;
		public GTextField m_txtGiveTime;
		public GTextField m_txtGivenNum;
		public GTextField m_txtGiveID;

		public UIBaseGiveRecord()
		{
		}

		public static UIBaseGiveRecord CreateInstance()
		{
			return (UIBaseGiveRecord)UIPackage.CreateObject("Item", "GiveRecord");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_cType = GetControllerAt(0);
			// Indices follow the child order in the package XML and skip children 0 and 1, so
			// reordering children in the editor breaks these casts.
			m_txtUserName = (GTextField)GetChildAt(2);
			m_txtGiveTime = (GTextField)GetChildAt(3);
			m_txtGivenNum = (GTextField)GetChildAt(4);
			m_txtGiveID = (GTextField)GetChildAt(5);
		}
	}
}
