/*
 * Registers ten package item URLs with FairyGUI's object factory, so objects created from those
 * items of the Item package are built as the matching UIBase classes below rather than as plain
 * FairyGUI objects. BindAll must run before any CreateInstance call, and before any parent that
 * nests these items is created. Otherwise the created object has the base type, and the casts in
 * the CreateInstance methods and in UIBaseItemPanel fail.
 */
using System.Runtime.CompilerServices;
using FairyGUI;

namespace UIBase.Item
{
	public class ItemBinder
	{
		public ItemBinder()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9of7rz", typeof(UIBaseItemGiveRecordPanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9cced4", typeof(UIBaseItemDetails));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9cced2", typeof(UIBaseItemPanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9cced3", typeof(UIBaseItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg91116y1c", typeof(UIBaseWarheadTradePanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9hjrmw", typeof(UIBasePullDownID_popup));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9cced5", typeof(UIBaseTradePanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9hjrmr", typeof(UIBaseItemGivePanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9of7ry", typeof(UIBaseItemTipsPanel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://1pj4gxg9przy10", typeof(UIBaseGiveRecord));
		}
	}
}
