/*
 * Runs the lifecycle of a single in-game task. LoadTask reads the task definition into
 * CurTaskData, opens the tracking panel that matches its type plus a dialogue panel, and turns on
 * GameMgr.doTask. While doTask is on, Update counts the task timer down. In mode 2 it also asks
 * IsTaskOver for a verdict and reports the outcome to GlobalClient or opens the result screen.
 * ClearTask destroys whichever panels are open, choosing them by the current task type.
 */
using DG.Tweening;
using UnityEngine;

public class TaskController : MonoBehaviour
{
    public TaskState taskStateScript;
    public TaskContent taskContent;
    public TaskResult taskResultScript;
    public TaskBossBlack taskBossBlackScript;
    public TaskBossGold taskBossGoldScript;
    public TaskBossHP taskBossHPScript;
    public int[] totalAwards;

    /// <summary>
    /// Cached by GetInstance, so the scene search runs only until an instance is found.
    /// </summary>
    private static TaskController instance;

    public static TaskController GetInstance()
    {
        if (!instance)
        {
            instance = (TaskController)FindObjectOfType(typeof(TaskController));
            if (!instance)
            {
                // No object is found, so an error is logged and null is returned; callers must
                // handle null.
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The Home key is checked before the stopGame gate, so it works even while the game is
        // stopped.
        if (Input.GetKeyUp(KeyCode.Home))
        {
            CurTaskData.CompleteImmediately();
        }

        if (GameMgr.stopGame)
            return;

        if (GameMgr.doTask)
        {
            if (CurTaskData.time > 0)
            {
                CurTaskData.time -= Time.deltaTime;
                // Clamped so the timer stays at exactly 0, which IsTaskOver treats as timed out.
                CurTaskData.time = Mathf.Max(0f, CurTaskData.time);
            }

            // Outside mode 2, the timer still runs but the task never ends here.
            if (GameMgr.curMode == 2)
            {
                int result = IsTaskOver();
                if (result == 1)
                {
                    Core.Singleton<GlobalClient>.Inst.GoldUpdateToSever();

                    Core.Singleton<GlobalClient>.Inst.CompleteTask();

                    // Clearing doTask stops later frames from completing the task again.
                    GameMgr.doTask = false;

                    if (GameMgr.curIns == 3)
                    {
                        StoryMgr.GetInstance().LoadStory(11);
                    }
                }
                else if (result == -1)
                {
                    Core.Singleton<GlobalClient>.Inst.GoldUpdateToSever();

                    // Failure opens the result screen with no award data; LoadResult also clears
                    // doTask, which ends the checks.
                    LoadResult(result, null);
                }
            }
        }
    }

    /// <summary>
    /// Returns 1 for success, -1 for failure and 0 while the task is still running. Task types
    /// other than 1, 2 and 4 always get 0.
    /// </summary>
    private int IsTaskOver()
    {
        //完成目标
        if (CurTaskData.data.type == 1)
        {
            //时间到
            if (CurTaskData.time <= 0)
            {
                // The timeout is checked before the targets, so a task whose targets are met on
                // the frame the time runs out still fails.
                return -1;
            }

            bool allFinish = true;
            for (int i = 0; i < CurTaskData.taskCount; ++i)
            {
                // Index 1 of each target row holds the required count, compared with that goal's
                // progress.
                if (CurTaskData.curFinish[i] < CurTaskData.target[i][1])
                {
                    allFinish = false;
                    break;
                }
            }

            //任务全部完成
            if (allFinish)
            {
                return 1;
            }
        }

        //消灭所有BOSS
        else if (CurTaskData.data.type == 2)
        {
            int killCount = 0;
            int escapeCount = 0;
            for (int i = 0; i < taskBossBlackScript.bossShootState.Length; ++i)
            {
                int state = taskBossBlackScript.bossShootState[i];
                if (state == 0)
                {
                    // A 0 state ends the scan, so only the leading resolved bosses count. For
                    // example, [1,-1,1,0,1] gives 2 kills and 1 escape.
                    break;
                }
                else if (state == 1)
                {
                    killCount++;
                }
                else if (state == -1)
                {
                    escapeCount++;
                }
            }
            // Kills are checked first, so 4 kills win even if 2 bosses also escaped.
            if (killCount >= 4)
            {
                return 1;
            }
            if (escapeCount >= 2)
            {
                return -1;
            }
        }

        //清空弹头
        else if (CurTaskData.data.type == 4)
        {
            // For this type, surviving until the timer reaches 0 is the win condition.
            if (CurTaskData.time <= 0)
            {
                return 1;
            }
        }
        return 0;
    }

    public void LoadTask(int id)
    {
        CurTaskData.data = Core.Singleton<DataMgr>.Inst.GetTaskData(id);
        // InitData must run before the next branch, because the type 1 panel name uses taskCount.
        CurTaskData.InitData();

        int type = CurTaskData.data.type;
        if (type == 1)
        {
            // The panel name is chosen by goal count; for example, 3 goals loads UiRenWu_ + 3.
            GameObject stateObj = UIMgr.LoadUI(UIMgr.UiRenWu_ + CurTaskData.taskCount);
            taskStateScript = stateObj.GetComponent<TaskState>();
        }
        else if (type == 2)
        {
            GameObject bossBlackObj = UIMgr.LoadUI(UIMgr.UiBoss);
            taskBossBlackScript = bossBlackObj.GetComponent<TaskBossBlack>();
        }
        else if (type >= 3 && type <= 11)
        {
            // Type 4, the timed type, also gets the gold panel.
            GameObject bossGoldObj = UIMgr.LoadUI(UIMgr.UiTaskGold);
            taskBossGoldScript = bossGoldObj.GetComponent<TaskBossGold>();
        }
        else if (type >= 12 && type <= 16)
        {
            GameObject bossHPObj = UIMgr.LoadUI(UIMgr.UiHpProgress);
            taskBossHPScript = bossHPObj.GetComponent<TaskBossHP>();
        }

        // Types 0 and above 16 get no tracking panel, only this dialogue.
        LoadContent();

        GameMgr.doTask = true;
        GameMgr.canAttack = true;
    }

    public void ClearTask()
    {
        // The panel is chosen from the current data's type, so call this before LoadTask replaces
        // CurTaskData.data.
        if (CurTaskData.data != null)
        {
            int type = CurTaskData.data.type;
            if (type == 1)
            {
                if (taskStateScript != null)
                {
                    Destroy(taskStateScript.gameObject);
                    taskStateScript = null;
                }
            }
            else if (type == 2)
            {
                if (taskBossBlackScript != null)
                {
                    taskBossBlackScript.ResetBossData();
                    Destroy(taskBossBlackScript.gameObject);
                    taskBossBlackScript = null;
                }
            }
            else if (type >= 3 && type <= 11)
            {
                if (taskBossGoldScript != null)
                {
                    // Missiles are cleared before the panel that owns them is destroyed.
                    taskBossGoldScript.ClearMissile(0);
                    Destroy(taskBossGoldScript.gameObject);
                    taskBossGoldScript = null;
                }
            }
            else if (type >= 12 && type <= 16)
            {
                if (taskBossHPScript != null)
                {
                    Destroy(taskBossHPScript.gameObject);
                    taskBossHPScript = null;
                }
            }
        }
        if (taskContent != null)
        {
            Destroy(taskContent.gameObject);
            taskContent = null;
        }
        if (taskResultScript != null)
        {
            Destroy(taskResultScript.gameObject);
            taskResultScript = null;
            // This re-enables the attacks that LoadResult turned off.
            GameMgr.canAttack = true;
        }
    }

    public void LoadContent()
    {
        GameObject obj = UIMgr.LoadUI(UIMgr.UiDialogue);
        taskContent = obj.GetComponent<TaskContent>();
        taskContent.InitData();
    }

    public void LoadResult(int result, AwardInfo[] infos)
    {
        // A 0 result means the task is still running, so no screen is shown.
        if (result == 0)
            return;

        GameObject obj = UIMgr.LoadUI(UIMgr.UiJieSuan);
        taskResultScript = obj.GetComponent<TaskResult>();
        taskResultScript.UpdateData(result, infos);

        GameMgr.doTask = false;
        GameMgr.canAttack = false;

        // The gold sound plays at most once, for the first non-null entry with gold above 0.
        if (infos != null)
        {
            for (int i = 0; i < infos.Length; ++i)
            {
                if (infos[i] != null && infos[i].gold > 0)
                {
                    AudioMgr.GetInstance().PlaySound("gold_1", false, true);
                    break;
                }
            }
        }
    }
}
