/*
 * Gives the Item package's WarheadTradePanel typed handles on its children. CreateInstance builds
 * the panel from the package, and ConstructFromXML then caches each child by its position in the
 * editor's child order. Reordering children in the editor shifts these indices, so a cast can fail
 * or bind the wrong child.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Item
{
	public class UIBaseWarheadTradePanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://1pj4gxg91116y1c";
		public GComponent m_windows;
		public GLoader m_Icon;
		public GComponent m_btnGivingWarhead;
		public GComponent m_btnSellWarhead;
		public GComponent m_btnGivingRecords;
		public GTextField m_txtWarheadInstructions;
		public GTextField m_txtItemPrice;
		public GTextField m_txtCount;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseWarheadTradePanel() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseWarheadTradePanel CreateInstance()
		{
			// The cast succeeds only if URL was registered to this class as a package item
			// extension before this call.
			return (UIBaseWarheadTradePanel)UIPackage.CreateObject("Item", "WarheadTradePanel");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The base call has just built the children, so these lookups must follow it. Indices
			// 0, 2, 4, 8, 10, 11, 13 and 14 are children left unbound.
			m_windows = (GComponent)GetChildAt(1);
			m_Icon = (GLoader)GetChildAt(3);
			m_btnGivingWarhead = (GComponent)GetChildAt(5);
			m_btnSellWarhead = (GComponent)GetChildAt(6);
			m_btnGivingRecords = (GComponent)GetChildAt(7);
			m_txtWarheadInstructions = (GTextField)GetChildAt(9);
			m_txtItemPrice = (GTextField)GetChildAt(12);
			m_txtCount = (GTextField)GetChildAt(15);
		}
	}
}
