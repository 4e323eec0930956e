/*
 * Confirmation panel that, after FairyGUI builds it, binds by child index a frame, a tips text,
 * cancel and OK buttons, and texts for a player ID and two prices.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBaseItemTipsPanel: BasePanel
	{
		public const string URL = "ui://1pj4gxg9of7ry";

		public GComponent m_frameInfo;
		public GTextField m_txtTips;
		public GComponent m_btnCancel;
		public GComponent m_btnOk;
		public GTextField m_txtPlayerID;
		public GTextField m_txtTradePrice;
		public GTextField m_txtGivePrice;

		public UIBaseItemTipsPanel()
		{
		}

		public static UIBaseItemTipsPanel CreateInstance()
		{
			return (UIBaseItemTipsPanel)UIPackage.CreateObject("Item", "ItemTipsPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			m_frameInfo = (GComponent)GetChildAt(1);
			m_txtTips = (GTextField)GetChildAt(2);
			m_btnCancel = (GComponent)GetChildAt(3);
			m_btnOk = (GComponent)GetChildAt(4);
			// Children 0, 5, 6, 8 to 12, 14 and 15 stay unbound, and every bound position must
			// track the XML order.
			m_txtPlayerID = (GTextField)GetChildAt(7);
			m_txtTradePrice = (GTextField)GetChildAt(13);
			m_txtGivePrice = (GTextField)GetChildAt(16);
		}
	}
}
