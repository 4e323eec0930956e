/*
 * Popup component holding a single list, bound from child 1 after FairyGUI constructs it; child 0
 * stays unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Item
{
	public class UIBasePullDownID_popup: GComponent
	{
		public const string URL = "ui://1pj4gxg9hjrmw";

		public GList m_list;

		public UIBasePullDownID_popup()
		{
		}

		public static UIBasePullDownID_popup CreateInstance()
		{
			return (UIBasePullDownID_popup)UIPackage.CreateObject("Item", "PullDownID_popup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The cast requires child 1 to be a list.
			m_list = (GList)GetChildAt(1);
		}
	}
}
