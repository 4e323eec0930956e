/*
 * Item panel that binds a banner, a backpack button, the item list and an embedded detail view
 * after construction.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItemPanel: BasePanel
	{
		public const string URL = "ui://1pj4gxg9cced2";

		public GComponent m_BannerCom;
		public GComponent m_btnBackpack;
		public GList m_ItemList;
		public UIBaseItemDetails m_ItemDetails;

		public UIBaseItemPanel()
		{
		}

		public static UIBaseItemPanel CreateInstance()
		{
			return (UIBaseItemPanel)UIPackage.CreateObject("Item", "ItemPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_BannerCom = (GComponent)GetChildAt(1);
			m_btnBackpack = (GComponent)GetChildAt(3);
			m_ItemList = (GList)GetChildAt(6);
			// This cast succeeds only if ItemBinder.BindAll ran before the panel was created, so
			// that child 7 was instantiated as UIBaseItemDetails.
			m_ItemDetails = (UIBaseItemDetails)GetChildAt(7);
		}
	}
}
