/*
 * Tracks a pay-reward activity as one shared instance from GetInstance. It keeps one slot per
 * configured reward row, a countdown, and flags for whether anything is claimable and whether any
 * state was received. UpdateInfo rebuilds the slots from a server state array and refreshes the
 * activity UI. ParseNewPayAward turns one config row into display entries. ParseGetAward gathers
 * and merges the entries of every claimable row. GetAwardSuccess shows them, then marks those rows
 * claimed.
 */
using System;
using System.Collections.Generic;
using Data.CfgData.Excel;
using NetMessage;

public class NewPayAwardMgr
{
	public class NewPayAwardInfo
	{
		public NewPayAwardData data;

		public int state;
	}

	public class NewPayAwardGet
	{
		public string icon;

		public string name;

		public int count;
	}

	private static NewPayAwardMgr instance;

	/// <summary>
	/// Sized once, from the config count when the instance is created; UpdateInfo refuses to fill
	/// it if that count later differs.
	/// </summary>
	public NewPayAwardMgr.NewPayAwardInfo[] awardInfos = new NewPayAwardMgr.NewPayAwardInfo[Core.Singleton<DataMgr>.Inst.GetAllNewPayAwardDatas().Count];

	public float remainTime;

	public bool canGet;

	public bool hasPay;

	public List<NewPayAwardMgr.NewPayAwardGet> newPayAwardDayList = new List<NewPayAwardMgr.NewPayAwardGet>();

	public List<NewPayAwardMgr.NewPayAwardGet> newPayAwardList = new List<NewPayAwardMgr.NewPayAwardGet>();

	public List<NewPayAwardMgr.NewPayAwardGet> newPayAwardListTmp = new List<NewPayAwardMgr.NewPayAwardGet>();

	public static NewPayAwardMgr GetInstance()
	{
		if (NewPayAwardMgr.instance == null)
		{
			NewPayAwardMgr.instance = new NewPayAwardMgr();
		}
		return NewPayAwardMgr.instance;
	}

	/// <summary>
	/// Lowers remainTime by the frame time, but only while it is positive, and clamps it at zero so
	/// it never goes negative.
	/// </summary>
	public void Update()
	{
		if (this.remainTime > 0f)
		{
			this.remainTime -= UnityEngine.Time.deltaTime;
			if (this.remainTime <= 0f)
			{
				this.remainTime = 0f;
			}
		}
	}

	/// <summary>
	/// Example: with five config rows and awardList {1,0}, slots 0 and 1 get states 1 and 0, canGet
	/// and hasPay become true, and slots 2 to 4 keep -2. hasPay is never set back to false here.
	/// </summary>
	public void UpdateInfo(int[] awardList)
	{
		List<NewPayAwardData> allNewPayAwardDatas = Core.Singleton<DataMgr>.Inst.GetAllNewPayAwardDatas();
		if (allNewPayAwardDatas.Count != this.awardInfos.Length)
		{
			GlobalFunctions.Log("new pay award error: allDatas.Count != awardInfos.Length");
			return;
		}
		this.canGet = false;
		for (int i = 0; i < this.awardInfos.Length; i++)
		{
			this.awardInfos[i] = new NewPayAwardMgr.NewPayAwardInfo();
			this.awardInfos[i].data = allNewPayAwardDatas[i];
			this.awardInfos[i].state = -2;
			if (i < awardList.Length)
			{
				this.awardInfos[i].state = awardList[i];
				if (awardList[i] == 0)
				{
					this.canGet = true;
				}
				this.hasPay = true;
			}
		}
		// Loads the UI first if it is absent, so the following GetInstance call has something to
		// update.
		if (!Landingactivitie_UI.IsExist())
		{
			UIMgr.LoadUI(UIMgr.UiLandingActivitie, false, false);
		}
		Landingactivitie_UI.GetInstance().AsyncUpdateNewPayAward();
	}

	/// <summary>
	/// Only slots in state 0 contribute; each one's entries are also copied into the temporary list
	/// for merging.
	/// </summary>
	public void ParseGetAward()
	{
		this.newPayAwardList.Clear();
		this.newPayAwardListTmp.Clear();
		for (int i = 0; i < this.awardInfos.Length; i++)
		{
			if (this.awardInfos[i].state == 0)
			{
				this.ParseNewPayAward(this.awardInfos[i].data, true);
			}
		}
		// Merges entries whose icon and name both match, summing counts; for example, two entries
		// of 100 and 50 become one entry of 150. The j-- keeps the element that shifts into index
		// j after RemoveAt from being skipped.
		while (this.newPayAwardListTmp.Count != 0)
		{
			NewPayAwardMgr.NewPayAwardGet newPayAwardGet = this.newPayAwardListTmp[0];
			this.newPayAwardListTmp.RemoveAt(0);
			this.newPayAwardList.Add(newPayAwardGet);
			for (int j = 0; j < this.newPayAwardListTmp.Count; j++)
			{
				if (this.newPayAwardListTmp[j].icon.Equals(newPayAwardGet.icon) && this.newPayAwardListTmp[j].name.Equals(newPayAwardGet.name))
				{
					newPayAwardGet.count += this.newPayAwardListTmp[j].count;
					this.newPayAwardListTmp.RemoveAt(j);
					j--;
				}
			}
		}
	}

	/// <summary>
	/// Each field holds pairs written as "id,count" and joined by ';'. Pieces without exactly two
	/// parts are skipped. The day list is cleared on every call, so it holds only the last row
	/// parsed.
	/// </summary>
	public void ParseNewPayAward(NewPayAwardData data, bool all = false)
	{
		this.newPayAwardDayList.Clear();
		string[] array = data.awardcoin.Split(new char[]
		{
			';'
		});
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				','
			});
			if (array2.Length != 2)
			{
				continue;
			}
			NewPayAwardMgr.NewPayAwardGet newPayAwardGet = new NewPayAwardMgr.NewPayAwardGet();
			int coinType = int.Parse(array2[0]);
			switch (coinType)
			{
			case 1:
				newPayAwardGet.icon = "jinbi";
				newPayAwardGet.name = "金币";
				break;
			case 2:
				newPayAwardGet.icon = "dianquan";
				newPayAwardGet.name = "点券";
				break;
			case 3:
				newPayAwardGet.icon = "xunzhang";
				newPayAwardGet.name = "勋章";
				break;
			}
			newPayAwardGet.count = int.Parse(array2[1]);
			this.newPayAwardDayList.Add(newPayAwardGet);
			if (all)
			{
				this.newPayAwardListTmp.Add(newPayAwardGet);
			}
		}
		array = data.awarditem.Split(new char[]
		{
			';'
		});
		for (int j = 0; j < array.Length; j++)
		{
			string[] array3 = array[j].Split(new char[]
			{
				','
			});
			if (array3.Length != 2)
			{
				continue;
			}
			int itemId = int.Parse(array3[0]);
			// Items with no config data are dropped silently.
			ItemExcel itemData = Core.Singleton<DataMgr>.Inst.GetItemData(itemId);
			if (itemData == null)
			{
				continue;
			}
			NewPayAwardMgr.NewPayAwardGet newPayAwardGet2 = new NewPayAwardMgr.NewPayAwardGet();
			newPayAwardGet2.icon = itemData.icon;
			newPayAwardGet2.name = itemData.name;
			newPayAwardGet2.count = int.Parse(array3[1]);
			this.newPayAwardDayList.Add(newPayAwardGet2);
			if (all)
			{
				this.newPayAwardListTmp.Add(newPayAwardGet2);
			}
		}
		if (data.awardhero <= 0)
		{
			return;
		}
		// The hero id is derived from the config value; for example, awardhero 3 looks up 315. A
		// hero reward always counts as 1.
		HeroData heroData = Core.Singleton<DataMgr>.Inst.GetHeroData(data.awardhero * 100 + 15);
		if (heroData == null)
		{
			return;
		}
		NewPayAwardMgr.NewPayAwardGet newPayAwardGet3 = new NewPayAwardMgr.NewPayAwardGet();
		newPayAwardGet3.icon = heroData.modelname;
		newPayAwardGet3.name = heroData.name;
		newPayAwardGet3.count = 1;
		this.newPayAwardDayList.Add(newPayAwardGet3);
		if (all)
		{
			this.newPayAwardListTmp.Add(newPayAwardGet3);
		}
	}

	public void GetAwardSuccess()
	{
		// Must run before states change to 1, because it selects only state-0 slots.
		this.ParseGetAward();
		Core.MonSingleton<Module.Hint.HintModule>.Inst.ShowAwardPopPanel(2);
		for (int i = 0; i < this.awardInfos.Length; i++)
		{
			if (this.awardInfos[i].state == 0)
			{
				this.awardInfos[i].state = 1;
			}
		}
		this.canGet = false;
		Landingactivitie_UI.GetInstance().UpdateNewPayAwardState();
		GameMgr.attentionPoint[3] = false;
	}
}
