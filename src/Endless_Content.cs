/*
 * Replays a timed spawn schedule for an endless battle, one schedule step per frame. Start loads
 * the entries for ins and finds the latest entry time. Each Update spawns the monsters whose time
 * matches the frame counter through GenMonster, then advances the counter. Once the counter passes
 * the latest time, the object destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Endless_Content : MonoBehaviour
{
	private static Endless_Content instance;
	
	private int curTime = 0;
	private int maxTime = 0;

	public int ins;
	
	public static Endless_Content GetInstance()
	{
		// The found component is cached after the first lookup, and null is returned if none
		// exists.
		if (!instance)
		{
			instance = (Endless_Content)FindObjectOfType(typeof(Endless_Content));
			
			if (!instance) 
			{
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
			}
		}
 
		return instance;
	}

	public List<EndlessContentData> endlessConDatas = new List<EndlessContentData>();
	
	// Start is called before the first frame update
	void Start()
	{
		Core.Singleton<DataMgr>.Inst.GetEndlessConData(ref endlessConDatas,ins);
		for (var i = 0; i < endlessConDatas.Count; i++)
		{
			// For entries at times 0 and 3, maxTime becomes 3.
			maxTime = Mathf.Max(endlessConDatas[i].time, maxTime);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// With maxTime 3, spawning happens at counts 0 and 3, and destruction happens on the fifth
		// Update.
		if (curTime > maxTime)
		{
			Destroy(this.gameObject);
			return;
		}

		for (var i = 0; i < endlessConDatas.Count; i++)
		{
			// Every matching entry spawns, so duplicate times give several monsters on one frame.
			if (endlessConDatas[i].time == curTime)
			{
				var data = endlessConDatas[i];
				if (data.monster > 0 && data.path > 0)
				{
					//调试专用
					if (Battle.GetInstance().testMonsterID > 0)
					{
						GenMonster(Battle.GetInstance().testMonsterID, data.path);
					}
					else
					{
						//生成怪物
						GenMonster(data.monster, data.path);
					}
				}
			}
		}

		curTime++;
	}

	//insID 为从invadeMonsters中的实例
	public Monster GenMonster(int id, int path = 0, int insID = 0)
	{
		var md = Core.Singleton<DataMgr>.Inst.GetMonsterData(id);
		var monster = MonsterPool.GetInstance().GetMonster(md);
		// Only a monster the pool returned is set up and tracked; otherwise null is returned.
		if (monster != null)
		{
			monster.id = id;
			monster.insID = insID;
			monster.data = md;
			monster.life = UnityEngine.Random.Range(md.hpmin, md.hpmax);
			monster.speed = md.velocity;
			monster.angular = md.angularVelocity;
			monster.path = path;
			Core.MonSingleton<EndlessMgr>.Inst.allMonsters.Add(monster);
		}

		return monster;
	}
}
