namespace UIBase.GrandPrix
{
	using FairyGUI;

	/// <summary>
	/// GrandPrixBinder binds all the resource.
	/// </summary>
	public class GrandPrixBinder
	{

		

		/// <summary>
		/// Bind GRoots and all GComponent children to generated code.
		/// You can also bind them to your code by yourself.
		/// e.g.
		///		UIObjectFactory.SetPackageItemExtension(UIButton.URL, typeof(UIButton));
		/// </summary>
		public static void BindAll()
		{
			// This must run before any of these items is created. Otherwise CreateObject returns
			// plain components and casts to these types fail. Each URL maps to one class.
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww2", typeof(UIBaseGrandPrixPanel));
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww7", typeof(UIBaseTodayRankingItem));
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww5", typeof(UIBasePrixRankingItem));
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww4", typeof(UIBaseHeroRankingItem));
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww6", typeof(UIBasePrixRankingLabel));
			UIObjectFactory.SetPackageItemExtension("ui://8qf5qrooh6ww8", typeof(UIBaseWeekChampion));
		}
	}
}
