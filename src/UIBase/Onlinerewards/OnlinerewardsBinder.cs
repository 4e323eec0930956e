/*
 * Registers both Onlinerewards component types with FairyGUI so their package URLs create these
 * classes; BindAll must run before either is created.
 */
using FairyGUI;

namespace UIBase.Onlinerewards
{
	public class OnlinerewardsBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIBaseRewardItem.URL, typeof(UIBaseRewardItem));
			UIObjectFactory.SetPackageItemExtension(UIBaseOnlinerewardsPanel.URL, typeof(UIBaseOnlinerewardsPanel));
		}
	}
}
