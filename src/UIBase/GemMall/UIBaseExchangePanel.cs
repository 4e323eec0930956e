/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UIBase.Common;

namespace UIBase.GemMall
{
	/// <summary>
	/// Binds the children of the GemMall ExchangePanel component to typed fields. Every field stays
	/// null until ConstructFromXML has run.
	/// </summary>
	public class UIBaseExchangePanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://rs3ollz0gwbe31";
		
		public GComponent m_windows;
		public GComponent m_btnExchange;
		public GImage m_zuanshiIcon;
		public GTextField m_txtUserGem;
		public GTextField m_txtDetails;
		public GLoader m_itemIcon;
		public GTextField m_txtItemGem;
		public GTextField m_txtItemName;
		public GImage m_icoItem;
		
		public static UIBaseExchangePanel CreateInstance()
		{
		    // The cast only succeeds if this package item is registered to this type with
		    // UIObjectFactory.SetPackageItemExtension, keyed by URL. Otherwise CreateObject
		    // returns a plain component and the cast throws.
		    return (UIBaseExchangePanel)UIPackage.CreateObject("GemMall","ExchangePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Each index is a position in the component's child order. Skipped positions, such as
            // 2 to 4, are children left unbound. If the child at a position has another type, its
            // cast throws InvalidCastException.
            m_windows = (GComponent)GetChildAt(1);
            m_btnExchange = (FairyGUI.GComponent)GetChildAt(5);
            m_zuanshiIcon = (FairyGUI.GImage)GetChildAt(7);
            m_txtUserGem = (FairyGUI.GTextField)GetChildAt(8);
            m_txtDetails = (FairyGUI.GTextField)GetChildAt(10);
            m_itemIcon = (FairyGUI.GLoader)GetChildAt(12);
            m_txtItemGem = (FairyGUI.GTextField)GetChildAt(15);
            m_txtItemName = (FairyGUI.GTextField)GetChildAt(17);
            m_icoItem = (FairyGUI.GImage)GetChildAt(18);

		}
	}
}
