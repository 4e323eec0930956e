/*
 * Shows the end-of-task panel under the UI root. UpdateData either fills the win rows or switches
 * to the loss panel, and then a three-second countdown in Update or the loss panel's buttons tear
 * the task down through Clear. Clear resets the task controller and medals, and also the story
 * state when GameMgr.curMode is 2. After that, mode 2 advances to the next story task on timeout
 * or restarts on retry, and exit loads the Menu scene.
 */
using System;
using UnityEngine;
using Core;

//任务结束
public class TaskResult : MonoBehaviour
{
    /// <summary>
    /// Slot i holds the award shown on win row i; a null slot hides that row.
    /// </summary>
    public AwardInfo[] awardInfos = new AwardInfo[5];
    private GameObject obj_win;//胜利UI
    private GameObject obj_lost;//失败UI
    private UILabel[] lab_expNum = new UILabel[5];
    private UILabel[] lab_goldNum = new UILabel[5];
    private UISprite[] spr_rankSpr = new UISprite[5];
    private Transform[] tran_daimTran = new Transform[5];
    /// <summary>
    /// Set only by UpdateData; a result other than 1 or -1 keeps the previous value.
    /// </summary>
    private bool isWin;
    private GameObject btn_exit;
    private GameObject btn_reTry;
    private float life;

    private void Awake()
    {
        // Setting parent keeps world scale, so localScale is reset to one afterwards.
        transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
        transform.localScale = Vector3.one;
        obj_win = transform.Find("win").gameObject;

        // Row i is the node win/exp_num{i}; its gold label, rank sprite and the diamond icon where
        // the fly animation starts are children of it.
        for (int i = 0; i < 5; i++)
        {
            lab_expNum[i] = transform.Find("win/exp_num" + i).GetComponent<UILabel>();
            lab_goldNum[i] = transform.Find("win/exp_num" + i + "/gold_num").GetComponent<UILabel>();
            spr_rankSpr[i] = transform.Find("win/exp_num" + i + "/ranking").GetComponent<UISprite>();
            tran_daimTran[i] = transform.Find("win/exp_num" + i + "/gold_num/Sprite");
        }

        obj_lost = transform.Find("lost").gameObject;

        //事件
        btn_exit = obj_lost.transform.Find("background/btn_exit").gameObject;
        UIEventListener.Get(btn_exit).onClick = Btn_ExitClick;
        btn_reTry = obj_lost.transform.Find("background/btn_again").gameObject;
        UIEventListener.Get(btn_reTry).onClick = Btn_RetryClick;
    }

    private void Update()
    {
        // In mode 1 the timeout runs after both outcomes, but in other modes only after a win, so
        // a loss there waits for a button. Because life stays at or below zero after firing, Clear
        // runs once per UpdateData.
        if (GameMgr.curMode == 1 || isWin)
        {
            if (life > 0)
            {
                if (!GameMgr.stopGame)
                {
                    life -= Time.deltaTime;
                    if (life <= 0)
                    {
                        Clear();
                        if (GameMgr.curMode == 2)
                        {
                            StoryMgr.GetInstance().NextTask();
                        }
                    }
                }
            }
        }
    }

    private void Clear()
    {
        TaskController.GetInstance().ClearTask();
        Singleton<GlobalClient>.Inst.ResetMedal();
        if (GameMgr.curMode == 2)
        {
            StoryMgr.GetInstance().Clear();
        }
    }

    public void UpdateData(int result, AwardInfo[] infos)
    {
        // Every call rearms the three-second timeout, whatever the result.
        life = 3;
        if (result == 1)
        {
            // Old awards are wiped so rows with no entry this time read as null and get hidden
            // below.
            Array.Clear(awardInfos, 0, awardInfos.Length);
            isWin = true;

            // Entry i maps straight to row i; null entries leave their row empty.
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i] == null)
                {
                    continue;
                }
                awardInfos[i] = new AwardInfo();
                awardInfos[i].user_id = infos[i].user_id;
                awardInfos[i].medal = infos[i].medal;
                awardInfos[i].gold = infos[i].gold;
                awardInfos[i].rank_point = infos[i].rank_point;

                // With one entry, the diamond flies to goldinfo_1/gold beside this panel; with
                // several, entry i flies to the matching goldinfo_i avatar in Endless_UI.
                if (infos.Length == 1)
                {
                    TopCamera.GetInstance().DiamondFly(infos[i].user_id, infos[i].gold, tran_daimTran[i].position, transform.parent.Find("goldinfo_1/gold").transform.position);
                }
                else
                {
                    TopCamera.GetInstance().DiamondFly(infos[i].user_id, infos[i].gold, tran_daimTran[i].position, Endless_UI.GetInstance().transform.Find("goldinfo_" + i + "/touxiang/other/gold").transform.position);
                }
            }
        }
        else if (result == -1)
        {
            isWin = false;
        }

        obj_win.SetActive(isWin);
        obj_lost.SetActive(!isWin);

        if (isWin)
        {
            for (int i = 0; i < 5; i++)
            {
                if (awardInfos[i] == null)
                {
                    //如果没有人，隐藏信息
                    lab_expNum[i].gameObject.SetActive(false);
                    continue;
                }

                lab_goldNum[i].text = awardInfos[i].gold.ToString();
                lab_expNum[i].text = awardInfos[i].rank_point.ToString();

                int n = awardInfos[i].medal;

                // GOLD, SILVER and CUPPER pick rank sprites da-1, da-2 and da-3; any other medal
                // value hides the rank sprite and leaves only the numbers.
                switch(n)
                {
                    case (int)Medal.GOLD:
                    {
                        //前三名显示领主等级
                        lab_expNum[i].gameObject.SetActive(true);
                        spr_rankSpr[i].spriteName = "da-1";
                        break;
                    }
                    case (int)Medal.SILVER:
                    {
                        lab_expNum[i].gameObject.SetActive(true);
                        spr_rankSpr[i].spriteName = "da-2";
                        break;
                    }
                    case (int)Medal.CUPPER:
                    {
                        lab_expNum[i].gameObject.SetActive(true);
                        spr_rankSpr[i].spriteName = "da-3";
                        break;
                    }
                    default:
                    {
                        //其他不显示领主等级，显示数字
                        lab_expNum[i].gameObject.SetActive(true);
                        spr_rankSpr[i].gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
    }
    private void Btn_RetryClick(GameObject obj)
    {
        // Mode 2 clears the story state and then restarts it; in other modes retry only tears the
        // task down.
        Clear();

        if(GameMgr.curMode == 2)
        {
            StoryMgr.GetInstance().Restart();
        }
    }

    private void Btn_ExitClick(GameObject obj)
    {
        Clear();
       
        GameMgr.LoadScene("Menu");
    }
}
