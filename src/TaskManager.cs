/*
 * DailyMgr keeps one shared list of daily task records built from config rows, tracks progress on
 * each record's targets, orders the list for display and turns award strings into icon and count
 * entries. AddTask parses a row's target string and seeds progress, and TaskExec moves progress
 * forward for open tasks of a matching target type. GetAwardSuccess marks the cached awarded task
 * as claimed, adds follow-up tasks through TriggerFollow and AddTask, then re-sorts. ParseGetAward
 * clears and refills one of two award lists, chosen by its flag.
 */
using UnityEngine;
using System.Collections;
using Module.DailyTask;
using Module.RankingList.RankReward;
using Module.Statistics;
using System.Collections.Generic;
using System;
using static Data.AppCache;
using Module.Task.TaskReward;

/// <summary>
/// 日常任务管理器
/// </summary>
public class DailyMgr
{
	/// <summary>
	/// One target of a task; id is matched against seeded progress entries and TaskExec's param,
	/// and progress is held at target once reached.
	/// </summary>
	public class TaskInfo
	{
		public int id;
		public int progress;
		public int target;
		public string icon;
	}

	public class TaskProgressInfo
	{
		public int id;
		public int progress;
	}

	public class DailyTaskInfo
	{
		public DailyData data;
        public List<Protocol.Common.CurrencyInfo> AwardInfo;
        public int Gold;
		//0，未完成
		//1，已完成
		//2，已领取
		public int state;
		public TaskInfo[] targets;
	}

	public class DailyTaskAward
	{
		public string icon;
		public int count;
	}

	/// <summary>
	/// Created on the first GetInstance call and reused afterwards.
	/// </summary>
	static DailyMgr instance;

	public static DailyMgr GetInstance()
	{
		if (instance == null)
		{
			instance = new DailyMgr();
		}
		return instance;
	}

	public List<DailyTaskInfo> dailyTaskInfos = new List<DailyTaskInfo>();
	/// <summary>
	/// Scratch map for TaskSort; SortedList orders by key and throws on a duplicate key.
	/// </summary>
	SortedList dailyTaskInfosTmp = new SortedList();
	//活动倒计时时间
	public float remainTime;
	// 领取后奖励
	public List<DailyTaskAward> dailyTaskAward = new List<DailyTaskAward>();
	// 看广告领取后奖励
	public List<DailyTaskAward> dailyTaskAwardGet = new List<DailyTaskAward>();

	DailyData getData;

	public void Update()
	{
		// Counts down by frame time only while positive, and stops at zero.
		if (remainTime > 0f)
		{
			remainTime -= Time.deltaTime;
			if (remainTime <= 0f)
			{
				remainTime = 0f;
			}
		}
	}

	//排序
	//首先按状态排（完成未领取，未完成，完成已领取）
	//其次按类型排
	//最后按id排
	public void TaskSort()
	{
		dailyTaskInfosTmp.Clear();
		int offset = 0;
		int sortIndex;
		DailyMgr.DailyTaskInfo task;
		for (int i = 0; i < dailyTaskInfos.Count; i++)
		{
			task = dailyTaskInfos[i];
			// A state outside 0–2 keeps the offset left by the previous task.
			switch (task.state)
			{
				case 0:
					offset = 1;
					break;
				case 1:
					offset = 0;
					break;
				case 2:
					offset = 2;
					break;
			}
			// Example: state 0, tasktype 3, id 12 gives 103000012, while the same task completed
			// but unclaimed gives 3000012 and sorts first. The fields stay ordered only while
			// tasktype is below 100 and id below 1000000.
			sortIndex = offset * 100000000 + task.data.tasktype * 1000000 + task.data.id;
			dailyTaskInfosTmp.Add(sortIndex, task);
		}
		dailyTaskInfos.Clear();
		for (int i = 0; i < dailyTaskInfosTmp.Count; i++)
		{
			dailyTaskInfos.Add((DailyTaskInfo)dailyTaskInfosTmp.GetByIndex(i));
		}
	}

	public DailyTaskInfo AddTask(int id, int state, List<TaskProgressInfo> prgArray, bool local = false)
	{
		DailyTaskInfo taskInfo = new DailyTaskInfo();
		taskInfo.data = DataMgr.Inst.GetDailyData(id);
		if (taskInfo.data == null)
		{
			Debug.Log("任务配置不存在，错误id=" + id);
			return null;
		}

		dailyTaskInfos.Add(taskInfo);

		taskInfo.state = state;
		switch (taskInfo.data.targettype)
		{
			case 1:
			case 2:
				// targetparam1 reads as "id,count;id,count", so "101,3;102,5" yields two targets
				// needing 3 and 5. targeticon is split the same way and matched by index.
				string[] arr1 = taskInfo.data.targetparam1.Split(';');
				string[] arr2;
				string[] cardIconArr = taskInfo.data.targeticon.Split(';');
				taskInfo.targets = new TaskInfo[arr1.Length];
				for (int i = 0; i < arr1.Length; i++)
				{
					taskInfo.targets[i] = new TaskInfo();
					arr2 = arr1[i].Split(',');
					taskInfo.targets[i].id = int.Parse(arr2[0]);
					taskInfo.targets[i].target = int.Parse(arr2[1]);
					if (prgArray != null)
					{
						// Progress is matched by target id, and a target with no match stays at 0.
						for (int j = 0; j < prgArray.Count; j++)
						{
							TaskProgressInfo info = prgArray[j];
							if (taskInfo.targets[i].id == info.id)
							{
								taskInfo.targets[i].progress = info.progress;
								break;
							}
						}
					}

					taskInfo.targets[i].icon = cardIconArr[i];
				}
				break;
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				// For these types the single target, a plain number in targetparam1, is built only
				// when a progress list is given.
				if (prgArray != null)
				{
					taskInfo.targets = new TaskInfo[1];
					taskInfo.targets[0] = new TaskInfo();
					taskInfo.targets[0].target = int.Parse(taskInfo.data.targetparam1);
					taskInfo.targets[0].progress = prgArray.Count > 0 ? prgArray[0].progress : 0;
					taskInfo.targets[0].icon = taskInfo.data.targeticon;
					// Local tasks whose seeded progress already meets the target become completed
					// at once.
					if (local && taskInfo.state == 0 &&
						taskInfo.targets[0].progress >= taskInfo.targets[0].target)
					{
						taskInfo.state = 1;
					}
				}
				break;
		}

		return taskInfo;
	}

	//type，1，摧毁防御卡，2 击杀boss
	public void TaskExec(int type, int param = 1)
	{
		bool finish;
		DailyTaskInfo task;
		TaskInfo data;

		for (int i = 0; i < dailyTaskInfos.Count; i++)
		{
			task = dailyTaskInfos[i];
			// Only unfinished tasks whose targettype equals type are advanced.
			if (task.state != 0 || task.data.targettype != type)
			{
				continue;
			}

			finish = true;
			switch (type)
			{
				case 1:
				case 2:
					// Each target whose id equals param gains one. The task finishes only when
					// every target has reached its count.
					for (int j = 0; j < task.targets.Length; j++)
					{
						data = task.targets[j];
						if (data.id == param)
						{
							data.progress++;
						}
						if (data.progress < data.target)
						{
							finish = false;
						}
						else
						{
							data.progress = data.target;
						}
					}
					break;
				case 3:
				case 4:
				case 5:
					if (task.targets.Length > 0)
					{
						data = task.targets[0];
						// Types 3–5 add param, while 6–7 replace progress with it. Example: target
						// 10, progress 8, param 5 gives 13, clamped to 10, and state becomes 1.
						data.progress += param;
						if (data.progress < data.target)
						{
							finish = false;
						}
						else
						{
							data.progress = data.target;
						}
					}
					break;
				case 6:
				case 7:
					if (task.targets.Length > 0)
					{
						data = task.targets[0];
						data.progress = param;
						if (data.progress < data.target)
						{
							finish = false;
						}
						else
						{
							data.progress = data.target;
						}
					}
					break;
			}

			if (finish)
			{
				task.state = 1;
			}
		}
	}

	//领取
	public void GetDailyAward(int id)
	{
		getData = DataMgr.Inst.GetDailyData(id);
		// The config row is kept in getData before the id is passed to GlobalClient.
		GlobalClient.Inst.GetDailyAward(id);
	}

	public void ParseGetAward(DailyData data, bool get = false)
	{
		if (data == null)
		{
			return;
		}
		int i;
		string[] stringArr, stringArr2;
		int itemId;
		Data.CfgData.Excel.ItemExcel itemExcel;
		DailyTaskAward award;

		// Start and end of the statistics entry are recorded back to back under the task id label.
		Module.Statistics.StatisticsModule.Inst.StartTast("日常任务id_" + data.id, 4);
		Module.Statistics.StatisticsModule.Inst.EndTast("日常任务id_" + data.id, true, string.Empty);

		// Only the list chosen by get is cleared and refilled.
		if (get)
		{
			dailyTaskAwardGet.Clear();
		}
		else
		{
			dailyTaskAward.Clear();
		}

		//金币
		stringArr = data.awardcoin.Split(';');
		for (i = 0; i < stringArr.Length; i++)
		{
			stringArr2 = stringArr[i].Split(',');
			// Entries without exactly two comma fields are skipped, so an empty award string adds
			// nothing.
			if (stringArr2.Length != 2)
			{
				continue;
			}

			award = new DailyTaskAward();
			itemId = int.Parse(stringArr2[0]);
			award.count = int.Parse(stringArr2[1]);

			//is_currency1
			//1： 金币
			//2： 钻石
			//3： 勋章

			switch (itemId)
			{
				case 1:
					award.icon = "jinbi";
					// Coins are scaled by the current rank's awardparam and truncated, so 100 at
					// 1.5 gives 150. Ids other than 1–3 are still added, with no icon.
					award.count = (int)(award.count * DataMgr.Inst.GetRankData(GameMgr.rank).awardparam);
					Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.GainCoin(
						"日常任务id_" + data.id, "金币", award.count, GameMgr.gold);
					break;
				case 2:
					award.icon = "dianquan";
					break;
				case 3:
					award.icon = "xunzhang";
					break;
			}

			if (get)
			{
				dailyTaskAwardGet.Add(award);
			}
			else
			{
				dailyTaskAward.Add(award);
			}
		}

		//道具
		stringArr = data.awarditem.Split(';');
		for (i = 0; i < stringArr.Length; i++)
		{
			stringArr2 = stringArr[i].Split(',');
			if (stringArr2.Length != 2)
			{
				continue;
			}

			itemId = int.Parse(stringArr2[0]);
			itemExcel = DataMgr.Inst.GetItemData(itemId);
			// Items missing from the item config are skipped.
			if (itemExcel == null)
			{
				continue;
			}
			award = new DailyTaskAward();
			award.icon = itemExcel.icon;
			award.count = int.Parse(stringArr2[1]);

			if (get)
			{
				dailyTaskAwardGet.Add(award);
			}
			else
			{
				dailyTaskAward.Add(award);
			}
		}
	}
	//更新奖励，判断从服务器返回的领取结果
	public void GetAwardSuccess()
	{
		int i;

		for (i = 0; i < dailyTaskInfos.Count; i++)
		{
			// The match is by reference to the cached DailyAwardData, and only the first match is
			// marked claimed.
			if (dailyTaskInfos[i].data == Data.AppCache.DailyTaskCache.DailyAwardData)
			{
				dailyTaskInfos[i].state = 2;
				break;
			}
		}

		// Follow-ups are added before TaskSort so they are placed in the new order.
		TriggerFollow(Data.AppCache.DailyTaskCache.DailyAwardData.id);

		TaskSort();

		Module.DailyTask.DailyTaskModule.Inst.ReqGetDailyTaskAward();
	}

	//preId是前置任务的id，触发对应的后续任务
	bool TriggerFollow(int preID)
	{
		// Scans every config row for tasktype 9 whose pretask equals preID and adds each one as a
		// new local task.
		bool hasFollowTask = false;

		List<DailyData> datas = DataMgr.Inst.GetAllDailyDatas();
		for(int i = 0; i < datas.Count; i++)
		{
			if (datas[i].tasktype != 9)
			{
				continue;
			}

			if(datas[i].pretask != preID)
			{
				continue;
			}

			string[] pams = datas[i].targetparam1.Split(';');
			List<TaskProgressInfo> prgArray = new List<TaskProgressInfo>(pams.Length);

			int type = datas[i].targettype;

			//根据类型，初始化进度
			if (type == 6)
			{
				//进度信息
				TaskProgressInfo prg = new TaskProgressInfo();
				// Type 6 is seeded with int.MaxValue, so AddTask's local check completes it
				// immediately. Type 7 takes the current rank, and other types pass an empty list,
				// starting at 0.
				prg.id = -1;
				prg.progress = int.MaxValue;
				prgArray.Add(prg);
			}
			else if (type == 7)
			{
				//进度信息
				TaskProgressInfo prg = new TaskProgressInfo();
				prg.id = -1;
				prg.progress = GameMgr.rank;
				prgArray.Add(prg);
			}
			AddTask(datas[i].id, 0, prgArray, true);

			hasFollowTask = true;
		}

		return hasFollowTask;
	}
}
