/*
 * Holds the online reward tiers sent by the server and tracks the current tier. SetDataByMsg puts
 * an int.MaxValue sentinel after the server tiers, so AutoSetNextId finds the last real tier
 * second from the end and either moves CurId forward or marks the rewards finished.
 */
using System.Collections.Generic;
using Core;
using Protocol.Common;

namespace Data.Model.OnlineRewards
{
	/// <summary>
	/// （声明：在线奖励好奇怪的为什么是算下一个id是否为最大的做临界判断）
	/// </summary>
	public class OnlineRewardsCache : Singleton<OnlineRewardsCache>, ICache
	{
		/// <summary>
		/// 当前是否为最后一个领了（做为临界判断）
		/// </summary>
		public bool RewardEnd = false;
		public List<OnlineAwardData> Data = new List<OnlineAwardData>();
		public OnlineAwardData CurData;
		public int CurId;

		public bool AutoSetNextId()
		{
			if (Data.Count < 2)
			{
				return false;
			}
			
			// With tiers 1, 2 and 3 plus the sentinel, this is id 3: CurId 2 moves to 3 and
			// returns false, while CurId 3 ends the rewards and returns true.
			var rangeData = Data[Data.Count - 2];
			if (CurId < rangeData.id)
			{
				// Steps by exactly one, so if no tier has that id, GetData leaves CurData null.
				SetOnlineAwardId(CurId + 1);
				return false;
			}
			GameMgr.onlineAwardTime = -1;
			RewardEnd = true;
			return true;
		}

		public void SetOnlineAwardId(int id)
		{
			CurId = id;
			CurData = GetData(id);
		}

		public OnlineAwardData GetData(int id)
		{
			var count = Data.Count;
			for (var i = 0; i < count; i++)
			{
				if (Data[i].id == id)
				{
					return Data[i];
				}
			}
			return null;
		}

		/// <summary>
		/// 通过Msg数据设置缓存
		/// </summary>
		/// <param name="serCfgs"></param>
		public void SetDataByMsg(List<OnlineAwardCfg> serCfgs)
		{
			OnlineAwardData awardData;
			if (Data.Count > 0)
			{
				// The old last entry (normally the sentinel) is reused with its other fields kept,
				// and it is grabbed before the clear.
				awardData = Data[Data.Count - 1];
			}
			else
			{
				awardData = new OnlineAwardData();
			}
			awardData.id = int.MaxValue;
			Data.Clear();
			var count = serCfgs.Count;
			for (var i = 0; i < count; i++)
			{
				var epAwardCfg = serCfgs[i];
				var onlineAwardData = new OnlineAwardData
				{
					id = epAwardCfg.Id, 
					award = epAwardCfg.AwardCount, 
					time = epAwardCfg.Minute
				};
				Data.Add(onlineAwardData);
			}
			Data.Add(awardData);
		}

		public void Reset()
		{
			RewardEnd = false;
			Data.Clear();
			CurData = null;
			CurId = 0;
		}
	}
}
