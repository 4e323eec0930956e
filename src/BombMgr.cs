/*
 * Runs a scrolling level. Start loads story entries, gathers the "ditu_" ground segments and
 * creates a BuildingInfo for each "ref" marker. Each unpaused Update scrolls the segments, spawns
 * or hides buildings as their markers cross the visible z window, and fires story entries whose
 * time equals the frame counter. Every monster spawned here is tracked in allMonsters until
 * RemoveMon or Clear.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using Game.Data;
using Game.Battle;
using Game.Utils;
using Game.Event;

public partial class BombMgr : MonSingleton<BombMgr>, IBattleMgr{
	public int curIns;
	/// <summary>
	/// Counts unpaused Update calls, not seconds; story entry times are compared against it.
	/// </summary>
	int curTime;
	/// <summary>
	/// Scratch list refilled with a marker's candidates on each GenBuilding call.
	/// </summary>
	public List<BombContentData> bombConDatas = new List<BombContentData>();
	List<Transform> sceneTranses = new List<Transform>();
	float sceneOffset;
	List<BuildingInfo> buildingInfos = new List<BuildingInfo>();
	public List<Monster> allMonsters = new List<Monster>();
	public List<StoryContentData> storyConDatas = new List<StoryContentData>();
	public static BombMgr GetInstance() {
		return MonSingleton<BombMgr>.Inst;
	}

	// Use this for initialization
	void Start () {
		GameMgr.curIns = 101;

		//故事事件
		Singleton<DataMgr>.Inst.GetStoryConData(ref storyConDatas, GameMgr.curIns);

		//场景
		Transform bombt = GameObject.Find(Singleton<DataMgr>.Inst.GetRoomList(GameMgr.curRoom).scene + "(Clone)").transform;

		for (int i = 0; i < bombt.childCount; i++) {
			Transform child = bombt.GetChild(i);
			if (child.name.StartsWith("ditu_")) {
				sceneTranses.Add(child);
			}
		}

		//生成偏移量
		if (sceneTranses.Count > 1) {
			// Three segment spacings. With segments at z 0 and 40 the offset is 120, so a segment
			// passing z -50 jumps 120 ahead.
			sceneOffset = Mathf.Abs(sceneTranses[0].transform.position.z - sceneTranses[1].transform.position.z) * 3;
		}

		//创建建筑物
		foreach (Transform reff in bombt.GetComponentsInChildren<Transform>()) {
			if (!reff.name.StartsWith("ref")) {
				continue;
			}

			BuildingInfo item = new BuildingInfo();
			item.transRef = reff;
			// "ref12" gives id 12.
			item.id = int.Parse(reff.name.Replace("ref", string.Empty));
			buildingInfos.Add(item);

			// Markers already in the window get their building immediately; the rest wait for
			// Update.
			if (IsRefIn(reff))
			{
				item.state = 1;
				item.building = GenBuilding(item);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
        Singleton<GlobalClient>.Inst.ClientExec();

		if (GameMgr.stopGame) {
			return;
		}

		//场景
		foreach (Transform reff in sceneTranses) {
			if (reff.position.z < -50) {
                reff.Translate(Vector3.forward * sceneOffset);
            } else {
                reff.Translate(Vector3.forward * -2 * Time.deltaTime);
            }
		}

		//建筑物
		for (int i = 0; i < buildingInfos.Count; i++) {
			BuildingInfo item = buildingInfos[i];
			if (item.state == 0 && IsRefIn(item.transRef)) {
				item.state = 1;
				item.building = GenBuilding(item);
			}

			// Hiding drops the link, so re-entering the window spawns a new weighted pick.
			if (item.state == 1 && !IsRefIn(item.transRef)) {
				item.state = 0;
				if (item.building != null) {
					item.building.gameObject.SetActive(false);
					item.building = null;
				}
			}
		}

		for (int i = 0; i < storyConDatas.Count; i++) {
			if (storyConDatas[i].time != curTime) {
				continue;
			}

			StoryContentData conData = storyConDatas[i];
			// Stepping i back keeps the next entry from being skipped after removal.
			storyConDatas.RemoveAt(i--);

			if (conData.eventid > 0) {
				// eventid packs a stage and an id: eventid = 2 * gap + 7 gives stage 2, id 7.
				int stage = conData.eventid / GlobalConstants.eventIdGap;
				int id = conData.eventid % GlobalConstants.eventIdGap;
				switch (stage) {
				case 1:
				{
					TaskController.GetInstance().LoadTask(id);
					break;
				}
				case 2:
				{
					StoryMgr.GetInstance().LoadStory(id);
					// Returning skips this entry's monster, the remaining entries and the curTime
					// increment, so same-time entries run on the next frame.
					return;
				}
				case 3:
					EventMgr.GetInstance().LoadEvent(3);
					break;
				}
			}

			// Spawns only when both a monster id and a path are set.
			if (conData.monster > 0 && conData.path > 0) {
				GenMonster(conData.monster, conData.path);
			}
		}

		curTime++;
	}

	/// <summary>
	/// Pulls a pooled monster for the data row. If the pool returns null, nothing is tracked and
	/// null is returned.
	/// </summary>
	public Monster GenMonster(int id, int path = 0,int insID = 0) {
		MonsterData monData = Singleton<DataMgr>.Inst.GetMonsterData(id);
        Monster mon = MonsterPool.GetInstance().GetMonster(monData);
		if (mon != null) {
			mon.id = id;
			mon.path = path;
			mon.insID = insID;
			mon.data = monData;
			mon.speed = monData.velocity;
			mon.angular = monData.angularVelocity;
			mon.life = Random.Range(monData.hpmin, monData.hpmax);
			mon.InitData();
			allMonsters.Add(mon);
		}
		return mon;
	}

	Monster GenBuilding(BuildingInfo info) {
		Singleton<DataMgr>.Inst.GetBombConData(ref bombConDatas, info.id);
		BombContentData bombConData = GetDataByWeight(bombConDatas);
		if (bombConData != null) {
			return GenMonster(bombConData, info);
		}
		return null;
	}

	/// <summary>
	/// Weighted pick. Weights 2 and 3 give a total of 5; a roll of 0–1 picks the first, 2–4 the
	/// second. All weights zero returns null.
	/// </summary>
	BombContentData GetDataByWeight(List<BombContentData> datas) {
		int totalWeight = 0;
		for (int i = 0; i < datas.Count; i++) {
			totalWeight += datas[i].weight;
		}
		
		if (totalWeight == 0) {
			return null;
		}
		
		int rndWeight = Random.Range(0, totalWeight);
		totalWeight = 0;
		for (int i = 0; i < datas.Count; i++) {
			totalWeight += datas[i].weight;
			if (rndWeight < totalWeight) {
				return datas[i];
			}
		}
		return null;
	}
	
	public bool IsRefIn(Transform transRef) {
		// Bounds are exclusive: z must lie strictly between -20 and 30.
		if (transRef.position.z < 30) {
			if (transRef.position.z > -20) {
				return true;
			}
		}
		return false;
	}
	
	
	//生成障碍
	public Monster GenMonster(BombContentData bombData, BuildingInfo info) {
		Monster mon;
		MonsterData monData = Singleton<DataMgr>.Inst.GetMonsterData(bombData.monster);
		mon = MonsterPool.GetInstance().GetMonster(monData);
		
		if (mon != null) {
			mon.id = bombData.id;
			mon.path = 0;
			mon.insID = 0;
			mon.data = monData;
			mon.speed = monData.velocity;
			mon.angular = monData.angularVelocity;
			mon.life = Random.Range(monData.hpmin, monData.hpmax);
			mon.info = info;
			mon.transform.rotation = Quaternion.Euler(0, bombData.rotate, 0);
			mon.InitData();

			allMonsters.Add(mon);
		}
		return mon;
	}

	/// <summary>
	/// Empties the pool and the tracking list, then spawns a prefab and plays the "bird" sound.
	/// </summary>
	public void Clear() {
		MonsterPool.GetInstance().ClearMonster(null);
		allMonsters.Clear();

		GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/haiou", false));
		AudioMgr.GetInstance().PlaySound("bird", false, true, 1f, false);
	}
	
	public void RemoveMon(Monster mon) {
		allMonsters.Remove(mon);
		mon.gameObject.SetActive(false);
	}
}
