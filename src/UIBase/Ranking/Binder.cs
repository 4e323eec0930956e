/*
 * Registers every Ranking component type with FairyGUI's object factory so package URLs create
 * these subclasses, including the nested ones that the panels cast their children to.
 */
using FairyGUI;

namespace UIBase.Ranking
{
	public class RankingBinder
	{
		public static void BindAll()
		{
			// Registration order does not matter, but every call must come before any Ranking
			// panel or item is created.
			UIObjectFactory.SetPackageItemExtension(UIBaseRankHelpPanel.URL, typeof(UIBaseRankHelpPanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseRankQuanqu.URL, typeof(UIBaseRankQuanqu));
			UIObjectFactory.SetPackageItemExtension(UIBaseRankAwardItem.URL, typeof(UIBaseRankAwardItem));
			UIObjectFactory.SetPackageItemExtension(UIBaseRankGeren.URL, typeof(UIBaseRankGeren));
			UIObjectFactory.SetPackageItemExtension(UIBaseRankingPanel.URL, typeof(UIBaseRankingPanel));
			UIObjectFactory.SetPackageItemExtension(UIBaseHelpCom.URL, typeof(UIBaseHelpCom));
		}
	}
}
