/*
 * Ranking cache with four MySortInfo slots built in OnCreate. Reset rebuilds them by calling
 * OnCreate again, and ClearCD zeroes each slot's CD.
 */
using System.Collections.Generic;
using Core;

namespace Data.Model.Ranking
{
	public class RankingCache : Singleton<RankingCache>, ICache
	{
		public List<MySortInfo> mySortInfo;
		public List<SortListRank> sortListRanks = new List<SortListRank>();

		protected override void OnCreate()
		{
			mySortInfo = new List<MySortInfo>(4);
			for (var i = 0; i < 4; i++)
			{
				var sortInfo = new MySortInfo();
				mySortInfo.Add(sortInfo);
			}
		}

		public void Reset()
		{
			OnCreate();
		}

		public void ClearCD()
		{
			foreach (MySortInfo sortInfo in mySortInfo)
			{
				sortInfo.CD = 0f;
			}
		}
	}
}
