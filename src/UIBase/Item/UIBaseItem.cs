/*
 * Button-based item cell that, once built from XML, keeps its second controller, an icon loader
 * and a count text for callers to fill.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItem: GButton
	{
		public const string URL = "ui://1pj4gxg9cced3";

		public Controller m_ctrlType;
		public GLoader m_Icon;
		public GTextField m_txtItemNum;

		public UIBaseItem()
		{
		}

		public static UIBaseItem CreateInstance()
		{
			return (UIBaseItem)UIPackage.CreateObject("Item", "Item");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 is left unbound; only index 1 is cached.
			m_ctrlType = GetControllerAt(1);
			m_Icon = (GLoader)GetChildAt(2);
			m_txtItemNum = (GTextField)GetChildAt(5);
		}
	}
}
