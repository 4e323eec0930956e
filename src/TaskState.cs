/*
 * Drives the in-task HUD. Every frame it copies the countdown and per-target progress from
 * CurTaskData into string arrays, then writes them to the time label and to one kill/total label
 * pair and icon per target. Start binds panels renwumubiaolan_1 through renwumubiaolan_N, where N
 * is CurTaskData.taskCount, so that count must be set before Start. ShowSpriteM spawns a
 * short-lived icon that flies toward the HUD icon with the same sprite name.
 */
using UnityEngine;

//任务状态
public class TaskState : MonoBehaviour
{
    private UILabel lab_taskTime;   //任务剩余时间
    private UISprite[] spr_tasking; //任务中
    private UILabel[][] lab_tasking;//任务中
    private int taskNum;

    private string[] killNum;
    private string[] totalNum;
    private string[] sprName;

    private string timeRemain;

    /// <summary>
    /// Every pass writes the same two slots, so array ends with the killnum and totalnum labels of
    /// panel num, found scene-wide. The icon is looked up under this transform.
    /// </summary>
    private void GetLabel(UILabel[] array, ref UISprite sprite, int num = 1)
    {
        for (int i = 0; i < num; i += 1)
        {
            int numK = i + 1;
            array[0] = GameObject.Find("renwumubiaolan_" + numK + "/killnum").GetComponent<UILabel>();
            array[1] = GameObject.Find("renwumubiaolan_" + numK + "/totalnum").GetComponent<UILabel>();
        }
        sprite = transform.Find("renwumubiaolan_" + num + "/renwumubiao_" + num).gameObject.GetComponent<UISprite>();
    }
    private void Start()
    {
        transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
        transform.localScale = Vector3.one;

        lab_taskTime = transform.Find("daojishi/limtime").gameObject.GetComponent<UILabel>();
        spr_tasking = new UISprite[CurTaskData.taskCount];
        lab_tasking = new UILabel[CurTaskData.taskCount][];
        for (int i = 0; i < CurTaskData.taskCount; i += 1)
        {
            lab_tasking[i] = new UILabel[2];
            GetLabel(lab_tasking[i], ref spr_tasking[i], i + 1);
            // Kill count starts red and total yellow; Update turns both green once the target is
            // met.
            lab_tasking[i][0].color = Color.red;
            lab_tasking[i][1].color = Color.yellow;
        }

        killNum = new string[CurTaskData.taskCount];
        totalNum = new string[CurTaskData.taskCount];
        sprName = new string[CurTaskData.taskCount];

    }

    //显示任务状态图
    public void ShowSpriteM(string name, Vector3 pos)
    {
        GameObject gameObject = UIMgr.LoadUI(UIMgr.UiFlyHead, false, false);
        gameObject.transform.parent = transform;
        gameObject.GetComponent<UISprite>().spriteName = name;
        pos.z = 0f;
        // pos is a screen point; z is zeroed before converting with the current UI camera.
        gameObject.transform.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
        // The icon only tweens when a target icon shares its sprite name; it is destroyed after
        // 1.5 seconds either way.
        for (int i = 0; i < taskNum; i += 1)
        {
            if (spr_tasking[i].spriteName == name)
            {
                gameObject.GetComponent<TweenScale>().PlayForward();
                gameObject.GetComponent<TweenPosition>().worldSpace = true;
                gameObject.GetComponent<TweenPosition>().from = gameObject.transform.position;
                gameObject.GetComponent<TweenPosition>().to = spr_tasking[i].transform.position;
                gameObject.GetComponent<TweenPosition>().PlayForward();
            }
        }
        Destroy(gameObject, 1.5f);
    }

    private void Update()
    {
        UpdateStateData();

        lab_taskTime.text = timeRemain;

        //如果有任务就显示任务
        for (int i = 0; i < CurTaskData.taskCount; i++)
        {
            lab_tasking[i][0].text = killNum[i];
            lab_tasking[i][1].text = "/" + totalNum[i];

            UIAtlas atlaz = (ResMgr.GetInstance().Load("Prefabs/UI/base/Public2_UI", false) as GameObject).GetComponent<UIAtlas>();
            BetterList<string> betterlist = atlaz.GetListOfSprites();

            // The sprite keeps the Public2_UI atlas when that atlas lists sprName[i]; otherwise
            // the Icon_UI atlas set on non-matching passes remains.
            for (int j = 0; j < betterlist.size; j++)
            {
                if (sprName[i] == betterlist.buffer[j])
                {
                    spr_tasking[i].atlas = atlaz;
                    break;
                }
                spr_tasking[i].atlas = (ResMgr.GetInstance().Load("Prefabs/UI/base/Icon_UI", false) as GameObject).GetComponent<UIAtlas>();
            }
            spr_tasking[i].spriteName = sprName[i];

            // target[i][1] is the goal count; nothing here turns the labels back from green.
            if (CurTaskData.curFinish[i] >= CurTaskData.target[i][1])
            {
                lab_tasking[i][0].color = Color.green;
                lab_tasking[i][1].color = Color.green;
            }
        }
    }

    //生成数字10以下加0字符串
    private string CheckNum(int num)
    {
        string str;
        // Pads single digits, e.g. 7 gives "07" and 12 gives "12".
        if (num < 10)
        {
            str = "0" + num;
        }
        else
            str = "" + num;
        return str;
    }
    //剩余时间
    private void ChangeNum(int num)
    {
        // Seconds become mm:ss, e.g. 125 gives 125/60 = 2 and 125%60 = 5, so "02:05"; 45 gives
        // "00:45".
        if (num < 60)
        {
            timeRemain = "00:" + CheckNum(num);
        }
        else
        {
            timeRemain = CheckNum(num / 60) + ":" + CheckNum(num % 60);
        }
    }

    //更新任务状态
    public void UpdateStateData()
    {
        ChangeNum((int)CurTaskData.time);

        taskNum = CurTaskData.taskCount;

        for (int i = 0; i < CurTaskData.taskCount; i++)
        {
            killNum[i] = CurTaskData.curFinish[i].ToString();
            totalNum[i] = CurTaskData.target[i][1].ToString();
            // The icon sprite name for target i comes from CurTaskData.data.ui[i].
            sprName[i] = CurTaskData.data.ui[i].ToString();
        }
    }
}
