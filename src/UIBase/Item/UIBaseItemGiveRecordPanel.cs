/*
 * Record panel that binds a type controller, a window frame, a list and two tab buttons once it is
 * built from XML.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItemGiveRecordPanel: BasePanel
	{
		public const string URL = "ui://1pj4gxg9of7rz";

		public Controller m_cType;
		public GComponent m_windows;
		public GList m_list;
		public GComponent m_btnTabGeceive;
		public GComponent m_btnTabGive;

		public UIBaseItemGiveRecordPanel()
		{
		}

		public static UIBaseItemGiveRecordPanel CreateInstance()
		{
			return (UIBaseItemGiveRecordPanel)UIPackage.CreateObject("Item", "ItemGiveRecordPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_cType = GetControllerAt(0);
			m_windows = (GComponent)GetChildAt(1);
			// Child 2 must be a list in the XML for this cast; no list items are created here.
			m_list = (GList)GetChildAt(2);
			m_btnTabGeceive = (GComponent)GetChildAt(9);
			m_btnTabGive = (GComponent)GetChildAt(10);
		}
	}
}
