/*
 * Item detail view that, once FairyGUI builds it, binds a type controller, five texts, an icon
 * loader and five buttons by child index. UIBaseItemPanel receives it as a nested child, so the
 * ItemBinder registration for this URL must already be in place.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItemDetails: GComponent
	{
		public const string URL = "ui://1pj4gxg9cced4";

		public Controller m_ctrlType;
		public GTextField m_ItemName;
		public GTextField m_txtItemNum;
		public GTextField m_txtItemPrice;
		public GTextField m_txtItemDetails;
		public GComponent m_btnBuy;
		public GTextField m_txtNumLimt;
		public GLoader m_Icon;
		public GComponent m_btnBuy2;
		public GComponent m_btnGive;
		public GComponent m_btnSell;
		public GComponent m_btnGiveRecord;

		public UIBaseItemDetails()
		{
		}

		public static UIBaseItemDetails CreateInstance()
		{
			return (UIBaseItemDetails)UIPackage.CreateObject("Item", "ItemDetails");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_ctrlType = GetControllerAt(0);
			// The indices skip unbound children such as 0 to 4, 6, 7, 12, 14 and 16, and each one
			// must match the child order in the XML.
			m_ItemName = (GTextField)GetChildAt(5);
			m_txtItemNum = (GTextField)GetChildAt(8);
			m_txtItemPrice = (GTextField)GetChildAt(9);
			m_txtItemDetails = (GTextField)GetChildAt(10);
			m_btnBuy = (GComponent)GetChildAt(11);
			m_txtNumLimt = (GTextField)GetChildAt(13);
			m_Icon = (GLoader)GetChildAt(15);
			m_btnBuy2 = (GComponent)GetChildAt(17);
			m_btnGive = (GComponent)GetChildAt(18);
			m_btnSell = (GComponent)GetChildAt(19);
			m_btnGiveRecord = (GComponent)GetChildAt(20);
		}
	}
}
