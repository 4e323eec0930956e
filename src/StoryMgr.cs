/*
 * Runs a level's timed script. Each frame, Update calls the client's ClientExec. Unless the game
 * is paused, it then consumes every timeline entry scheduled for the current tick, handles the
 * entry's encoded event, spawns its monster and advances the tick. A story event loads a list of
 * story entries and pauses the game. NextStory steps through those entries, showing one UI prefab
 * each, and unpauses the game after the last one. Spawned monsters come from a pool and stay
 * listed in allMonsters until RemoveMon or Clear. Restart and NextTask reload the timeline and
 * reset the tick.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class StoryMgr : MonSingleton<StoryMgr>, Game.Battle.IBattleMgr {
    public int curIns;
    /// <summary>
    /// Tick counter that entries' time fields are matched against. It rises by one on each Update
    /// that is not paused.
    /// </summary>
    public int curTime;
    public List<Monster> allMonsters = new List<Monster>();
    public List<StoryContentData> storyConDatas = new List<StoryContentData>();
    public int stage;

    public List<StoryData> storyDatas = new List<StoryData>();
    /// <summary>
    /// Index into storyDatas of the story entry currently on screen.
    /// </summary>
    private int curStory;

    public static StoryMgr GetInstance() {
        return MonSingleton<StoryMgr>.Inst;
    }

    void Start() {
        Singleton<DataMgr>.Inst.GetStoryConData(ref storyConDatas, GameMgr.curIns);
    }

    void Update() {
        Singleton<GlobalClient>.Inst.ClientExec();

        if (GameMgr.stopGame)
            return;

        for (int i = 0; i < storyConDatas.Count; i++) {
            if (storyConDatas[i].time != curTime)
                continue;

            var txt = storyConDatas[i];
            // Removing the entry and stepping i back keeps the loop on the next element, so each
            // entry fires only once.
            storyConDatas.RemoveAt(i--);

            if (txt.eventid > 0) {
                // eventid packs a type and an id as type*gap + id. With a gap of 1000, the value
                // 2005 gives type 2 and id 5.
                int type = txt.eventid / GlobalConstants.eventIdGap;
                int eventId = txt.eventid % GlobalConstants.eventIdGap;
                switch (type) {
                    case 2:
                        GetInstance().LoadStory(eventId);
                        // Returning here skips this entry's monster spawn and the tick increment.
                        // Entries left at the same tick are handled on a later frame once the game
                        // is running again.
                        return;
                    case 3://load event
                        EventMgr.GetInstance().LoadEvent(3);
                        break;
                    case 4://open 飞机吸收怪物界面
                        var the = UIMgr.LoadUI(UIMgr.UiTheplane).GetComponent<The_Plane_UI>();
                        the.UpdateData(eventId, txt.monster);
                        break;
                    case 5:
                        stage = eventId;
                        break;
                    case 6://修复 fix torpedo boat
                        StoryStage.GetInstance().FixTorpedo(txt.monster);
                        break;
                    case 7://force the monster to die
                        StoryStage.GetInstance().ForceMonsterDie(txt.monster);
                        break;
                }
            }

            // Spawning happens after the event and needs both a positive monster id and a positive
            // path.
            if (txt.monster > 0 && txt.path > 0) {
                GenMonster(txt.monster, txt.path);
            }
        }

        curTime++;
    }

    public void UpdateInsConData(int ins) {
        Singleton<DataMgr>.Inst.GetStoryConData(ref storyConDatas, ins);
    }

    /// <summary>
    /// 触发关卡剧情事件
    /// </summary>
    public void TriggerStory(int time) {
        // Only the first entry whose time matches is checked. The entry is not removed, so it can
        // fire again.
        for (int i = 0; i < storyConDatas.Count; i++) {
            var txt = storyConDatas[i];
            if (txt.time == time) {
                if (txt.eventid > 0) {
                    var type = txt.eventid / GlobalConstants.eventIdGap;
                    if (type == 2) {
                        GetInstance().LoadStory(txt.eventid % GlobalConstants.eventIdGap);
                    }
                }
                break;
            }
        }
    }


    /// <summary>
    /// 触发召唤怪物事件
    /// </summary>
    public void TriggerSummon() {
        for (int i = 0; i < storyConDatas.Count; i++) {
            var txt = storyConDatas[i];
            if (txt.monster > 0) {
                // Integer division truncates toward zero, so only times where -2*gap < time <=
                // -gap give -1. With a gap of 100, -150 spawns and -50 is skipped.
                if (txt.time / GlobalConstants.insTimeGap != -1)
                    continue;
                if (txt.path > 0) {
                    GenMonster(txt.monster, txt.path);
                }
            }
        }
    }

    /// <summary>
    /// 生成怪物
    /// </summary>
    /// <param name="path">1,2,3,4..</param>
    public Monster GenMonster(int id, int path = 0, int insID = 0) {
        {
            var data = Singleton<DataMgr>.Inst.GetMonsterData(id);
            // The pool may return null. In that case nothing is tracked and the caller receives
            // null.
            Monster mon = MonsterPool.GetInstance().GetMonster(data);
            if (mon != null) {
                mon.id = id;
                mon.path = path;
                mon.insID = insID;
                mon.data = data;
                mon.speed = data.velocity;
                mon.angular = data.angularVelocity;
                mon.life = 1f;

                mon.InitData();
                // Tracking the monster here makes it visible to the GetMonBy lookups and to Clear.
                allMonsters.Add(mon);
            }

            return mon;
        }
    }

    public Monster GetMonByType(int type) {
        for (int i = 0; i < allMonsters.Count; i++) {
            var mon = allMonsters[i];
            // Returns the first match in spawn order, or null when no tracked monster matches.
            if (mon.data.SizeType == type)
                return mon;
        }

        return null;
    }

    public Monster GetMonByCfgId(int cfgId) {
        for (int i = 0; i < allMonsters.Count; i++) {
            var mon = allMonsters[i];
            if (mon.data.id == cfgId)
                return mon;
        }

        return null;
    }

    public void RemoveMon(Monster mon) {
        allMonsters.Remove(mon);
        // The monster is deactivated rather than destroyed.
        mon.gameObject.SetActive(false);
    }

    public void Restart() {
        Singleton<DataMgr>.Inst.GetStoryConData(ref storyConDatas, GameMgr.curIns);
        curTime = 0;
        // Restarting also unpauses the game, in case a story was showing.
        GameMgr.stopGame = false;
    }

    public void NextTask() {
        GameMgr.curIns++;
        Singleton<DataMgr>.Inst.GetStoryConData(ref storyConDatas, GameMgr.curIns);
        curTime = 0;
        // An empty timeline for the next index means there are no more levels, so the game returns
        // to the menu.
        if (storyConDatas.Count == 0) {
            GameMgr.LoadScene("Menu");
        }
    }

    public void Clear() {
        MonsterPool.GetInstance().ClearMonster(null);

        allMonsters.Clear();

        Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/haiou"));

        AudioMgr.GetInstance().PlaySound("bird");
    }

    public void LoadStory(int id) {
        // The index is reset before loading so that LoadPrefab shows the first entry.
        curStory = 0;
        Singleton<DataMgr>.Inst.GetStoryData(ref storyDatas, id);
        // An empty story leaves the game unpaused and shows nothing.
        if (storyDatas.Count > 0) {
            GameMgr.stopGame = true;
            LoadPrefab();
        }
    }

    public void NextStory() {
        curStory++;
        if (curStory < storyDatas.Count) {
            LoadPrefab();
        } else
            GameMgr.stopGame = false;
    }

    private void LoadPrefab() {
        string uiname = "Prefabs/UI/" + storyDatas[curStory].prefab;
        var obj = UIMgr.LoadUI(uiname);
        // The prefab name builds the resource path and also picks the component to fill. Unmatched
        // names load the UI but pass it no data.
        switch (storyDatas[curStory].prefab) {
            case "aside":
                Aside aside = obj.GetComponent<Aside>();
                aside.UpdateData(storyDatas[curStory]);
                break;
            case "bubble":
                Bubble bubble = obj.GetComponent<Bubble>();
                bubble.UpdateData(storyDatas[curStory]);
                break;
            case "guide_1":
                Dialogue dialogue = obj.GetComponent<Dialogue>();
                dialogue.UpdateData(storyDatas[curStory]);
                break;
            case "guide_2":
                Click click = obj.GetComponent<Click>();
                click.UpdateData(storyDatas[curStory], 0);
                break;
            case "jiesuo":
                UnlockHero unlockhero = obj.GetComponent<UnlockHero>();
                unlockhero.UpdateData(storyDatas[curStory]);
                break;
        }
    }
}
