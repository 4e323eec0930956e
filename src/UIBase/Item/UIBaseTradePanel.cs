/*
 * Trade panel deriving from BasePanel. Once FairyGUI builds it from XML, it binds two controllers
 * and ten children by index: six generic components, three text fields and one loader.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseTradePanel: BasePanel
	{
		public const string URL = "ui://1pj4gxg9cced5";

		public Controller m_ctrlType;
		public Controller m_ctrlCoinType;
		public GComponent m_windows;
		public GComponent m_btnBuyItem;
		public GTextField m_txtItemName;
		public GComponent m_btnMaxNum;
		public GLoader m_Icon;
		public GComponent m_NumUpDown;
		public GTextField m_zuanshiNum;
		public GTextField m_txtCount;
		public GComponent m_btnSellItem;
		public GComponent m_btnSellItem_2;

		public UIBaseTradePanel()
		{
		}

		public static UIBaseTradePanel CreateInstance()
		{
			return (UIBaseTradePanel)UIPackage.CreateObject("Item", "TradePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_ctrlType = GetControllerAt(0);
			m_ctrlCoinType = GetControllerAt(1);
			m_windows = (GComponent)GetChildAt(1);
			m_btnBuyItem = (GComponent)GetChildAt(2);
			m_txtItemName = (GTextField)GetChildAt(4);
			m_btnMaxNum = (GComponent)GetChildAt(5);
			m_Icon = (GLoader)GetChildAt(7);
			m_NumUpDown = (GComponent)GetChildAt(9);
			m_zuanshiNum = (GTextField)GetChildAt(11);
			// Children 12 to 16, 19 and 20 stay unbound. Index 17 must remain a text field and
			// index 21 a component, or these casts throw.
			m_txtCount = (GTextField)GetChildAt(17);
			m_btnSellItem = (GComponent)GetChildAt(18);
			m_btnSellItem_2 = (GComponent)GetChildAt(21);
		}
	}
}
