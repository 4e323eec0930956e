/*
 * Give dialog panel deriving from BasePanel. After FairyGUI builds it from XML, it caches two
 * controllers and fifteen children by their position in the child list, including the password
 * input and its group.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItemGivePanel: BasePanel
	{
		public const string URL = "ui://1pj4gxg9hjrmr";

		public Controller m_ctrlPw;
		public Controller m_ctrlVip;
		public GComponent m_windows;
		public GLoader m_iconItem;
		public GTextField m_txtItemName;
		public GTextField m_txtUserName;
		public GComponent m_btnMaxNum;
		public GComponent m_giveNum;
		public GTextInput m_txtPassWord;
		public GGroup m_pw;
		public GComponent m_btnGoSetup;
		public GComponent m_btnGive;
		public GTextField m_txtTips;
		public GComponent m_cbGiveUserId;
		public GTextField m_txtTradeRate;
		public GTextField m_txtTradePrice;
		public GTextField m_txtGivePrice;

		public UIBaseItemGivePanel()
		{
		}

		public static UIBaseItemGivePanel CreateInstance()
		{
			return (UIBaseItemGivePanel)UIPackage.CreateObject("Item", "ItemGivePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_ctrlPw = GetControllerAt(0);
			m_ctrlVip = GetControllerAt(1);
			m_windows = (GComponent)GetChildAt(1);
			m_iconItem = (GLoader)GetChildAt(3);
			m_txtItemName = (GTextField)GetChildAt(5);
			m_txtUserName = (GTextField)GetChildAt(7);
			m_btnMaxNum = (GComponent)GetChildAt(8);
			m_giveNum = (GComponent)GetChildAt(9);
			// Child 14 must be a text input and child 15 a group in the XML, not just any
			// component; a different type makes the cast throw InvalidCastException.
			m_txtPassWord = (GTextInput)GetChildAt(14);
			m_pw = (GGroup)GetChildAt(15);
			m_btnGoSetup = (GComponent)GetChildAt(16);
			m_btnGive = (GComponent)GetChildAt(17);
			m_txtTips = (GTextField)GetChildAt(18);
			m_cbGiveUserId = (GComponent)GetChildAt(19);
			// The gaps between indices (20, 22, 23, 25 to 27) are unbound children that still
			// count toward each position.
			m_txtTradeRate = (GTextField)GetChildAt(21);
			m_txtTradePrice = (GTextField)GetChildAt(24);
			m_txtGivePrice = (GTextField)GetChildAt(28);
		}
	}
}
