/*
 * Builds and drives a daily-tasks panel on NGUI. Start scales the panel to the camera aspect,
 * wires the exit and scroll buttons and switches the GameMgr FGUI flags, which OnDestroy switches
 * back. AsyncUpdateDailyTasks runs a coroutine that rebuilds one row per DailyMgr task, one row
 * per frame, filling in progress bars, award items and the widgets for the task's state.
 * UpdateDailyAwardState later re-applies states to those rows by index, so it needs the coroutine
 * to have run first. Update redraws the remaining-time countdown every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyTasks_UI : Core.MonSingleton<DailyTasks_UI>, IMonPanel
{
    /// <summary>
    /// Main task grid; it is assigned only inside UpdateDailyTasks, so UpdateDailyAwardState
    /// depends on that coroutine having run.
    /// </summary>
    private UIGrid ug;
    private UIGrid ugAwardGrid;
    public Transform dailylist;
    public Transform dailyAwardlsit;
    /// <summary>
    /// Scratch fields that the coroutine overwrites on each loop pass, for the current task and the
    /// current award item.
    /// </summary>
    private DailyMgr.DailyTaskInfo dailyInfo;
    private DailyMgr.DailyTaskAward dailyAward;

    private GameObject countdown;

    /// <summary>
    /// Task id of the most recently pressed claim button, parsed from that row's name.
    /// </summary>
    public int awardId;
    public UIScrollView scrollView;
    
    
    /// <summary>
    /// Cached by GetInstance and IsExist on first lookup; Unity's overloaded null check makes a
    /// destroyed panel read as missing, which triggers a fresh search.
    /// </summary>
    private static DailyTasks_UI instance;
    public static DailyTasks_UI GetInstance()
    {
        if (!instance)
        {
            instance = (DailyTasks_UI) FindObjectOfType(typeof (DailyTasks_UI));
            if (!instance)
            {
                // Only logs; the method still returns null when no panel is in the scene.
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }

        return instance;
    }
    /// <summary>
    /// Same lookup as GetInstance but without the error log, so callers can probe for the panel
    /// quietly.
    /// </summary>
    public static Boolean IsExist()
    {
        if (!instance)
        {
            instance = (DailyTasks_UI) FindObjectOfType(typeof (DailyTasks_UI));
            
        }

        if (instance)
            return true;
            return false;
    }

    void Start()
    {
        // Both flags are reverted in OnDestroy, so they hold only while this panel exists.
        GameMgr.FguiEnable = false;

        GameMgr.NguiKillFgui = true;

        //背景缩放
        float ratio = transform.FindChild("back").GetComponent<UIWidget>().anchorCamera.aspect;
        // Scale factor is aspect / 1.77, e.g. an aspect of 1.77 gives scale 1 and an aspect of
        // 1.333 gives about 0.75.
        transform.localScale = ratio / 1.77f * Vector3.one;

        ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (var particle in particles)
        {
            // Particle start sizes get the same factor as the panel transform.
            particle.startSize = particle.startSize * (ratio / 1.77f);
        }

        //倒计时时间游戏对象
        
        countdown = transform.FindChild("bg/Sprite/onlinetime_num").gameObject;

		// put EventListener to exit Button.
        UIEventListener.Get(transform.FindChild("bg/dailyexit").gameObject).onClick = dailyexit;
        
        //下方拉按钮
        UIEventListener.Get(transform.FindChild("bg/Sprite/Sprite").gameObject).onClick = BelowBtn;

        // Overwrites any scroll view assigned in the inspector.
        scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
    }

    public void AsyncUpdateDailyTasks()
    {
        StartCoroutine(UpdateDailyTasks());
    }

    private IEnumerator UpdateDailyTasks()
    {

        // The sprite names in the Public2_UI atlas decide, per target icon, whether a sprite comes
        // from that atlas or from Icon_UI.
        UIAtlas dailyList = (ResMgr.GetInstance().Load("Prefabs/UI/base/Public2_UI", false) as GameObject).GetComponent<UIAtlas>();
        UIAtlas dailylistIcon = (ResMgr.GetInstance().Load("Prefabs/UI/base/Icon_UI", false) as GameObject).GetComponent<UIAtlas>();
        BetterList<string> icons = dailyList.GetListOfSprites();

        // The loading indicator stays on until every row has been built, several frames later.
        Core.Singleton<GlobalClient>.Inst.showLoading = true;

        this.ug = transform.FindChild("Scroll View").GetComponentInChildren<UIGrid>();

        //清除旧的任务
        List<Transform> oldList = this.ug.GetChildList();
        for (int i = 0; i < oldList.Count; ++i)
        {
            // DestroyImmediate removes the old rows now, so the Reposition below and the new rows
            // do not see them; Destroy would leave them as children until the end of the frame.
            DestroyImmediate(oldList[i].gameObject);
        }

        ug.Reposition();

        //隐藏红点
        GameMgr.attentionPoint[7] = false;

        // Row order follows dailyTaskInfos, which UpdateDailyAwardState relies on when it indexes
        // grid children.
        for (int n = 0; n < DailyMgr.GetInstance().dailyTaskInfos.Count; ++n)
        {
            this.dailyInfo = DailyMgr.GetInstance().dailyTaskInfos[n];
            DailyMgr.TaskInfo[] progress = dailyInfo.targets;

            this.dailylist = UIMgr.LoadUI(UIMgr.UiDailyList, true).transform;

            this.dailylist.parent = this.ug.transform;
            this.dailylist.localScale = new Vector3(1, 1, 1);

            // The task id becomes the row name so GetDailyAwardBtn can recover it from the claim
            // button's parent.
            this.dailylist.name = dailyInfo.data.id.ToString();//作为索引

            this.dailylist.FindChild("icon").GetComponent<UISprite>().spriteName = dailyInfo.data.taskicon;//任务icon
            this.dailylist.FindChild("Label").GetComponent<UILabel>().text = dailyInfo.data.description;//任务描述

            //进度条
            switch (dailyInfo.targets.Length)
            {
                // A single target uses slot 3 alone. Lengths other than 1 or 2 match no case, so
                // the progress slots keep their prefab defaults.
                case 1: //只有一个进度条，隐藏另外两个
                    this.dailylist.FindChild("progress/3").gameObject.SetActive(true);
                    this.dailylist.FindChild("progress/1").gameObject.SetActive(false); //只有一个进度 隐藏
                    this.dailylist.FindChild("progress/2").gameObject.SetActive(false); //只有一个进度 隐藏

                    // Net effect of the loop: the atlas is Public2_UI if the target icon is one of
                    // its sprites, otherwise Icon_UI. If the sprite list is empty, the atlas is
                    // left untouched.
                    for (int j = 0; j < icons.size; ++j)
                    {
                        if (dailyInfo.targets[0].icon == icons.buffer[j])
                        {
                            this.dailylist.FindChild("progress/3/icon").GetComponent<UISprite>().atlas = dailyList;
                            break;
                        }

                        this.dailylist.FindChild("progress/3/icon").GetComponent<UISprite>().atlas =
                            (ResMgr.GetInstance().Load("Prefabs/UI/base/Icon_UI", false) as GameObject).GetComponent<UIAtlas>();
                    }

                    // The sprite name here comes from data.targeticon, while the atlas choice
                    // above comes from targets[0].icon.
                    this.dailylist.FindChild("progress/3/icon").GetComponent<UISprite>().spriteName =
                        dailyInfo.data.targeticon;
                    this.dailylist.FindChild("progress/3/Label").GetComponent<UILabel>().text =
                        progress[0].progress + "/" + progress[0].target;
                    // Float casts keep the fraction, e.g. progress 3 of target 5 fills 0.6 instead
                    // of integer 0.
                    this.dailylist.FindChild("progress/3/Sprite").GetComponent<UISprite>().fillAmount =
                        (float)progress[0].progress / (float)progress[0].target;

                    break;
                // Two targets use slots 1 and 2, and each slot picks its atlas from its own target
                // icon.
                case 2://有两个进度条，隐藏最后一个
                    this.dailylist.FindChild("progress/3").gameObject.SetActive(false); //只有2个进度 隐藏
                    this.dailylist.FindChild("progress/1").gameObject.SetActive(true);
                    this.dailylist.FindChild("progress/2").gameObject.SetActive(true);

                    this.dailylist.FindChild("progress/1/Label").GetComponent<UILabel>().text =
                        progress[0].progress + "/" + progress[0].target;
                    this.dailylist.FindChild("progress/2/Label").GetComponent<UILabel>().text =
                        progress[1].progress + "/" + progress[1].target;
                    this.dailylist.FindChild("progress/1/Sprite").GetComponent<UISprite>().fillAmount =
                        (float)progress[0].progress / (float)progress[0].target;
                    this.dailylist.FindChild("progress/2/Sprite").GetComponent<UISprite>().fillAmount =
                        (float)progress[1].progress / (float)progress[1].target;

                    for (int j = 0; j < icons.size; ++j)
                    {
                        if (dailyInfo.targets[0].icon == icons.buffer[j])
                        {
                            this.dailylist.FindChild("progress/1/icon").GetComponent<UISprite>().atlas = dailyList;
                            break;
                        }

                        this.dailylist.FindChild("progress/1/icon").GetComponent<UISprite>().atlas = dailylistIcon;
                    }

                    this.dailylist.FindChild("progress/1/icon").GetComponent<UISprite>().spriteName =
                        progress[0].icon;

                    for (int j = 0; j < icons.size; ++j)
                    {
                        if (dailyInfo.targets[1].icon == icons.buffer[j])
                        {
                            this.dailylist.FindChild("progress/2/icon").GetComponent<UISprite>().atlas = dailyList;
                            break;
                        }

                        this.dailylist.FindChild("progress/2/icon").GetComponent<UISprite>().atlas = dailylistIcon;
                    }

                    this.dailylist.FindChild("progress/2/icon").GetComponent<UISprite>().spriteName =
                        progress[1].icon;

                    break;
            }

            //添加事件-领取
            UIEventListener.Get(this.dailylist.FindChild("lingqubtn").gameObject).onClick = GetDailyAwardBtn;

            //奖励格子
            this.ugAwardGrid = this.dailylist.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
            // Award items are ordered by name, and each name gets its loop index appended below.
            ugAwardGrid.sorting = UIGrid.Sorting.Alphabetic;

            //清除旧的奖励
            List<Transform> oldAwards = this.ugAwardGrid.GetChildList();
            for (int i = 0; i < oldAwards.Count; ++i)
            {
                Destroy(oldAwards[i].gameObject);
            }

            // Every task row receives the same full dailyTaskAward list.
            for (int i = 0; i < DailyMgr.GetInstance().dailyTaskAward.Count; ++i)
            {
                this.dailyAward = DailyMgr.GetInstance().dailyTaskAward[i];

                this.dailyAwardlsit = UIMgr.LoadUI(UIMgr.UiDailyReward, true).transform;
                this.dailyAwardlsit.parent = ugAwardGrid.transform;
                // Award items are shown at 0.7 scale in x and y.
                this.dailyAwardlsit.localScale = new Vector3(0.7f, 0.7f, 0);
                this.dailyAwardlsit.name = this.dailyAwardlsit.name + i.ToString();

                // The award icon sprite is the award's icon name with "_b" appended.
                this.dailyAwardlsit.FindChild("icon").GetComponent<UISprite>().spriteName = dailyAward.icon + "_b";
                this.dailyAwardlsit.FindChild("Label").GetComponent<UILabel>().text = dailyAward.count.ToString();
            }

            //state 完成状态
            int state = dailyInfo.state;
            // State 0 shows progress, 1 shows the claim button, and 2 shows the claimed mark. Any
            // other value leaves the row as loaded.
            switch (state)
            {
                case 0://未完成
                    this.dailylist.FindChild("state").gameObject.SetActive(false);
                    this.dailylist.FindChild("lingqubtn").gameObject.SetActive(false);
                    this.dailylist.FindChild("progress").gameObject.SetActive(true);
                    break;

                case 1://已完成未领取
                    // The attention point was cleared before the loop, so it ends true exactly
                    // when some task is claimable.
                    GameMgr.attentionPoint[7] = true;
                    this.dailylist.FindChild("state").gameObject.SetActive(false);
                    this.dailylist.FindChild("lingqubtn").gameObject.SetActive(true);
                    this.dailylist.FindChild("progress").gameObject.SetActive(false);

                    break;
                case 2://已领取
                    this.dailylist.FindChild("state").gameObject.SetActive(true);
                    this.dailylist.FindChild("lingqubtn").gameObject.SetActive(false);
                    this.dailylist.FindChild("progress").gameObject.SetActive(false);

                    break;

            }

            // Only the last award item made in the loop is passed here; the earlier ones are
            // attached by the parent assignment above.
            ugAwardGrid.AddChild(this.dailyAwardlsit);

            // Yields once per row, spreading the rebuild over frames.
            yield return 0;
        }

        // Lays out all new rows once they exist.
        ug.Reposition();

        Core.Singleton<GlobalClient>.Inst.showLoading = false;

        yield return 0;
    }


    /// <summary>
    /// 下方按钮
    /// </summary>
    private void BelowBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button");
        // Each press scrolls the list by a fixed delta of -10.
        scrollView.Scroll(-10);
        
    }

    /// <summary>
    /// Updates the state of the daily award.
    /// </summary>
    public void UpdateDailyAwardState()
    {
        // Recomputed from scratch below, so it ends true only if some task is in state 1.
        GameMgr.attentionPoint[7] = false;

        // Assumes grid child i is the row for dailyTaskInfos[i]. If the task list has more entries
        // than the grid has rows, GetChild fails.
        for (int i = 0;
            i < DailyMgr.GetInstance().dailyTaskInfos.Count;
            i++)
        {
            int state = DailyMgr.GetInstance().dailyTaskInfos[i].state;
            switch(state)
            {
                case 0://未完成
                    
                        //隐藏已完成
                    ug.GetChild(i).FindChild("state").gameObject.SetActive(false);
                    //隐藏领取按钮
                    ug.GetChild(i).FindChild("lingqubtn").gameObject.SetActive(false);
                    //显示进度条
                    ug.GetChild(i).FindChild("progress").gameObject.SetActive(true);
                    break;

                case 1://已经完成，未领取
                    GameMgr.attentionPoint[7] = true;
                    //隐藏已完成
                    ug.GetChild(i).FindChild("state").gameObject.SetActive(false);
                    //显示领取按钮
                    ug.GetChild(i).FindChild("lingqubtn").gameObject.SetActive(true);
                    //隐藏进度条
                    ug.GetChild(i).FindChild("progress").gameObject.SetActive(false);
                    break;
                case 2://已完成 已领取
                    //显示已完成
                    ug.GetChild(i).FindChild("state").gameObject.SetActive(true);
                    //隐藏领取按钮
                    ug.GetChild(i).FindChild("lingqubtn").gameObject.SetActive(false);
                    //隐藏进度条
                    ug.GetChild(i).FindChild("progress").gameObject.SetActive(false);
                    break;
            }
        }
            
    }


    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    /// <param name="obj"></param>
    private void GetDailyAwardBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button");
        // The button's parent is the task row, named with the task id; int.Parse throws if that
        // name is not numeric.
        awardId = int.Parse(obj.transform.parent.name);
        DailyMgr.GetInstance().GetDailyAward(awardId);
    }

    /// <summary>
    /// 点击退出按钮--销毁界面
    /// </summary>
    /// <param name="obj">Object.</param>
    void dailyexit(GameObject obj)
    {
        // Destroying the panel runs OnDestroy, which restores the GameMgr flags.
        Destroy(gameObject);
    }

    /// <summary>
    /// The panel always allows a back action. Close routes through dailyexit with null, since that
    /// handler ignores its argument.
    /// </summary>
    public bool CanBack { get { return true; } }

    public bool Close()
    {
        dailyexit(null);
        return true;
    }
    void Update()
    {
        // Negative remaining time is shown as zero.
        float remaintime = Mathf.Max(0f, DailyMgr.GetInstance().remainTime);

        // Formats as HH:MM:SS, e.g. 3725 s gives 01:02:05 (3725/3600 = 1, 125/60 = 2, 3725%60 =
        // 5). D2 is a minimum width, so 100 hours or more shows three hour digits.
        countdown.GetComponent<UILabel>().text =
            ((int) (remaintime/3600f)).ToString("D2") +
            ":" +
            ((int) ((remaintime%3600f)/60f)).ToString("D2") +
            ":" +
            ((int) (remaintime%60f)).ToString("D2");
    }

    void OnDestroy()
    {
        // Undoes the flag changes made in Start.
        GameMgr.FguiEnable = true;
        GameMgr.NguiKillFgui = false;
    }
}
